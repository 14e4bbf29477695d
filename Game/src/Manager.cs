/*
 * Root component that sets up the screen and shared state, then keeps exactly one screen
 * sub-manager alive at a time. Awake fixes a 20 fps target and a uniform scale for a 640x960
 * layout. Start sets language, stages, items, settings and volume, opens the title screen, reads
 * news and shows an ad. Each Start*Manager call destroys the current sub-manager, instantiates a
 * prefab from Resources/Manager, sends it start messages and unloads unused assets. Static fields
 * carry settings and modes read by other screens, and Update forces a garbage collection every 500
 * frames.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Object = UnityEngine.Object;

/**********************
多くのManager.CS的クラス統括
Statemaschine
································································

Manager	
  ├Startup　BGM・LowQ・TouchController
  ├TitleManager BGM
  ├GameManager BGM・LowQ・TouchController
  ├GachaManager BGM	
  ├TalteniaListManager BGM

***********************/

public class Manager : MonoBehaviour {
	[SerializeField]
	private GameObject popup;

	[NonSerialized]
	public static int gachaSeriesNum = 1;

	[NonSerialized]
	public static string lang;

	[NonSerialized]
	public static bool isEnableGameCenter;

	[NonSerialized]
	public static mode cmode;

	[NonSerialized]
	public static float volume;

	[NonSerialized]
	public static int talteniaQuality;

	[NonSerialized]
	public static int gameMode;

	[NonSerialized]
	public static int nextTalteniaPosition;

	[NonSerialized]
	public static int gachaTotalCount;

	[NonSerialized]
	public static int highScoreRecordMax = 10; 	// ハイスコア記録数

	[NonSerialized]
	public static int isvBackModel;		// 背景番号

	/// <summary>
	/// Reset to false by each GetRSS call and set true only when Japanese news is newer than the
	/// stored date.
	/// </summary>
	[NonSerialized]
	public static bool isvInfoButtonNew;		// infoのnewマーク表示
	
	public int sidx;
	public StageData[] stgs;
	private int ucount;//UpdateCount;
	private Matrix4x4 scaledMatrix;
	/// <summary>
	/// Screen size in layout units, i.e. pixels divided by the scale, so one of the two equals the
	/// 640 or 960 reference.
	/// </summary>
	private float sw;
	private float sh;

	/// <summary>
	/// The one live sub-manager instance; DestroyManager clears it before each new one is made.
	/// </summary>
	private GameObject currentManager;

	// Now Loading
	private GameObject nowLoading;

    public virtual Matrix4x4 GetScaleMatrix() {
	    return scaledMatrix;
	}

	public virtual float GetScreenWidth() {
		return sw;
	}

	public virtual float GetScreenHeight() {
		return sh;
	}


	//Awake
    public virtual void Awake()
	{
        Application.targetFrameRate = 20;
        initScreen();
    }
    
    //Screen override init
    private void initScreen()
	{
		// Worked example: a 1080x1920 screen gives sy 2 and sx 1.6875, so s is the smaller 1.6875
		// and the whole 640x960 area fits; sw becomes 640 and sh about 1137.8.
		float sy = Screen.height/960f;
		float sx = Screen.width/640f;
		float s;
		if (sy <= sx)
			s = sy;
		else
			s = sx;

		scaledMatrix = Matrix4x4.Scale(new Vector3(s, s, s));
		
		sw = Screen.width / s;
        sh = Screen.height / s;
        
		// A child named NowLoading must exist, or reading gameObject of the null result throws and
		// Awake stops here.
		nowLoading = this.gameObject.transform.FindChild("NowLoading").gameObject;
    }

    //Start
    public virtual IEnumerator Start () {
		Comm.Init ();

		//Systemの言語により、共通で使用する言語タグを取得する
		if(Application.systemLanguage == SystemLanguage.Japanese){
			lang = "ja";
		}
		else{
			lang = "en";
		}

		//ステージオブジェクトの初期化
		for (int i = 0; i < stgs.Length; i++) {
			stgs[i].Init();
		}

		//ピヨアイテムの初期化とセーブデータの読み込み
		MyItemSettings.InitMyPiyos();
		MyItemSettings.LoadMyItemSettings();

		Settings.Load();
		AudioListener.volume = volume;

		//UpdateCount
		ucount = 0;
		
		// The title screen is opened before the news is read and the ad is shown.
		StartTitleManager(tmode.Title1);
		
		//RSS
		yield return StartCoroutine(GetRSS ());

		
		AdManager.ShowAd();
		yield break;
    }

    /// <summary>
    /// Compares two arrays of GameObjects by name only. Unequal lengths log one count error;
    /// otherwise each element of arr1 with no same-named element in arr2 is logged. The check runs
    /// one way, so equal counts with duplicates, e.g. arr1 {A, A} against arr2 {A, B}, log nothing.
    /// </summary>
    public virtual void CheckGachaTalteniaAndGameTaltenia(UnityScript.Lang.Array arr1,UnityScript.Lang.Array arr2,string grpName){

		//同じかどうかのチェック
		if(arr1.length == arr2.length)
		{
				for(int i=0; i<arr1.length; i++)
				{
					var isMissing = true;
					GameObject tmp1 = arr1[i] as GameObject;

					for(int j=0; j<arr2.length; j++)
					{
						GameObject tmp2 = arr2[j] as GameObject;

						//同じものがいるかチェック
						if(tmp1.name == tmp2.name) { isMissing = false; break; }
					}

					//追加で0から初めて全部チェックできたのにないやつはででる
					if(isMissing == true) Debug.LogError(grpName + " " + tmp1.name + ":Mismatch!!");	
				}
		}
		else
		{
			Debug.LogError(grpName + ": Count Mismatch!!");
		}
	}


	public virtual IEnumerator GetRSS ()	{
		// タイトル画面のインフォボタンの「New」マーク消去
		isvInfoButtonNew = false;

		// イベントニュースが日本語の場合のみ
		if(Manager.lang == "ja"){
			// HTMLからRSSを取得する
			TalteniaNewsRSSLoder.LoadRSS();

			// 記録された最終試聴日時よりイベントニュースが新しい場合のみ再読み込みする
			isvInfoButtonNew = TalteniaNewsRSSLoder.GetIsArrivalLatestNews(Settings.LoadLatestNewsRSSDateTime());
		}

		yield break;
	}

  
	// Update
	public virtual void Update () {
		
		GarbageCollection ();

		// ジョイステックだとあり得る
		if(Input.GetKeyUp(KeyCode.Escape)){

		}
		
	}
    
	//自動GC（Array使っていると必要）
	private void GarbageCollection () {
		ucount++;

		//XFrameごとのガベージコレクション
		if (ucount == 500) {
			System.GC.Collect();
			ucount = 0;
		}
	}
	    
		// TitleManagerへシーン遷移
    public virtual void StartTitleManager(tmode m)
    {
		// Destroying first keeps only one sub-manager referenced by currentManager.
		DestroyManager();
		currentManager = Instantiate(Resources.Load("Manager/TitleManager"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		currentManager.SendMessage("StartTitleManager",m);

		Resources.UnloadUnusedAssets();
	}
	    
	// GameManagerへシーン遷移
	public virtual void StartGameManager(int stage_index)
	{
		DestroyManager();
		currentManager = Instantiate(Resources.Load("Manager/GameManager"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		currentManager.SendMessage("StartGameManager",stage_index);

		Resources.UnloadUnusedAssets();
	}


	// GachaManagerへシーン遷移：ゲーム→ガチャへ遷移
	public virtual void StartGachaManagerFromGame(int idx)
    {
		DestroyManager();
		currentManager = Instantiate(Resources.Load("Manager/GachaManager"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		currentManager.SendMessage("StartGachaManager",mode.Game);
		currentManager.SendMessage("SetStageIndex",idx);

		Resources.UnloadUnusedAssets();
	}

		
	// GachaManagerへシーン遷移：タイトル→ガチャへ遷移
	public virtual void StartGachaManagerFromTitle()
    {		
		// Unlike the path from the game, no stage index is sent here.
		DestroyManager();
		currentManager = Instantiate(Resources.Load("Manager/GachaManager"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		currentManager.SendMessage("StartGachaManager",mode.Title);

		Resources.UnloadUnusedAssets();
	}

    // TalteniaListManagerへシーン遷移
    public virtual void StartTalteniaListManager()
    {
		DestroyManager();
		currentManager = Instantiate(Resources.Load("Manager/TalteniaListManager"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		currentManager.SendMessage("StartTalteniaListManager",mode.Title);

		Resources.UnloadUnusedAssets();
	}


	//Now Loading
	public virtual void ShowNowLoading()
    {
        nowLoading.SetActive (true);
	}
    
	public virtual void HideNowLoading()
    {
        nowLoading.SetActive (false);
	}

	
	//ポップアップ
	public virtual void ShowPopupWindow(string buf)
    {
        // The popup is activated before SetText and must carry a ShowPopup component, otherwise
        // the as-cast yields null and the call throws.
        popup.SetActive (true);
        (popup.GetComponent(typeof(ShowPopup)) as ShowPopup).SetText (buf);
	}

	public virtual void HidePopupWindow()
    {
        popup.SetActive (false);
	}

	
	//現在動いているManagerの破棄
    private void DestroyManager()
    {
		// Unity's object test treats a destroyed instance as false, so calling this twice or with
		// nothing loaded does nothing.
		if (currentManager) {
	        Destroy(currentManager);
	        currentManager=null;
	    }
	}
}
