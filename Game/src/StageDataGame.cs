/*
 * Per-stage play data: Init picks the classic or advance name list by Manager.gameMode, loads each
 * entry as a prefab from Resources/TalteniaGame and starts its BulletSelector, then loads an
 * optional big falling prefab and a game-over particle. Manager.gameMode must be set before Init
 * is called. StageDataGameTest loads the same lists without logging or selector setup.
 */
using UnityEngine;

[System.Serializable]
public class BombObject {
	public string objName;		//爆弾に消される対象オブジェクト
	public float force;			//爆風の強さ
	public Vector3 vec;			//爆弾の飛ぶ方向
}

public class StageDataGame : MonoBehaviour {
	public string[] moveObjectName;			//移動させるオブジェクト
	public BombObject[] bombObject; 		//爆弾オブジェクト
	public GameObject[] arrTaltenia;
	[SerializeField]
	private string[] arrTalteniaAdvance;
	[SerializeField]
	private string[] arrTalteniaClassic;
	[SerializeField]
	private string _bomb_gameOver;
	/// <summary>
	/// Filled only by Init from _bomb_gameOver under Resources/prefab/Particle.
	/// </summary>
	[HideInInspector]
	public GameObject bomb_gameOver;
	public string penaltyTaltenia;		//いかだひよこに落ちた時にペナルティに出るひよこ
	public AudioClip bgm;
	public AudioClip bgmXmas;
	public string back;
	public GameObject backAcce;
	public string startWhistle;
	public string endWhistle;
	public GameObject fallBigTaltenia;
	/// <summary>
	/// Prefab name under Resources/TalteniaGame; when empty, Init leaves fallBigTaltenia as it is.
	/// </summary>
	public string _fallBigTaltenia;
	
    public virtual void Init() {
		var i = 0;
		// Game mode 0 loads the classic list and any other value loads the advance list, so
		// arrTaltenia is rebuilt to that list's length on each Init.
		if (Manager.gameMode == (int)eGameMode.Classic)
		{
			arrTaltenia = new GameObject[arrTalteniaClassic.Length];
			for (i = 0; i < arrTalteniaClassic.Length; i++)
			{
				// 追加ひよこを作成
	        	arrTaltenia[i] = Resources.Load("TalteniaGame/" + arrTalteniaClassic[i]) as GameObject;
				// A missing prefab is only logged and left null in arrTaltenia, and InitBulletSelector
				// then dereferences it.
				if (!arrTaltenia[i]) Debug.LogError("Can't get TalteniaGame prefab!!");

				InitBulletSelector(arrTaltenia[i]);
			}
		} else {
			arrTaltenia = new GameObject[arrTalteniaAdvance.Length];
			for (i = 0; i < arrTalteniaAdvance.Length; i++)
			{
				// 追加ひよこを作成
	        	arrTaltenia[i] = Resources.Load("TalteniaGame/" + arrTalteniaAdvance[i]) as GameObject;
				if (!arrTaltenia[i]) Debug.LogError("Can't get TalteniaGame prefab!!");

				InitBulletSelector(arrTaltenia[i]);
			}
		}

		// たまに大きいビヨビヨ
		if (_fallBigTaltenia != "")
			fallBigTaltenia = Resources.Load("TalteniaGame/" + _fallBigTaltenia) as GameObject;

		// ゲームオーバー爆発エフェクト
		if (_bomb_gameOver != "")
			bomb_gameOver = Resources.Load("prefab/Particle/" + _bomb_gameOver) as GameObject;
	}


	/// <summary>
	/// bulletindexの設定と生成開始時間の設定
	/// </summary>
	public virtual void InitBulletSelector( GameObject obj)
	{	
		// Looked up by type name; prefabs without a BulletSelector are skipped.
		BulletSelector bulletSelector = obj.GetComponent("BulletSelector") as BulletSelector;
		if( bulletSelector){
			bulletSelector.Init();
		}
	}
}



/// <summary>
/// Test variant: the same list choice and loading as StageDataGame.Init, but a missing prefab stays
/// null without a log and no BulletSelector is initialised.
/// </summary>
public class StageDataGameTest : MonoBehaviour {
	public GameObject[] arrTaltenia;
	[SerializeField]
	private string[] arrTalteniaAdvance;
	[SerializeField]
	private string[] arrTalteniaClassic;
    public virtual void Init() {
		var i = 0;
		if (Manager.gameMode == (int)eGameMode.Classic)
		{
			arrTaltenia = new GameObject[arrTalteniaClassic.Length];
			for (i = 0; i < arrTalteniaClassic.Length; i++)
			{
				// 追加ひよこを作成
	        	arrTaltenia[i] = Resources.Load("TalteniaGame/" + arrTalteniaClassic[i]) as GameObject;
			}
		} else {
			arrTaltenia = new GameObject[arrTalteniaAdvance.Length];
			for (i = 0; i < arrTalteniaAdvance.Length; i++)
			{
				// 追加ひよこを作成
	        	arrTaltenia[i] = Resources.Load("TalteniaGame/" + arrTalteniaAdvance[i]) as GameObject;
			}
		}
	}
	
}
