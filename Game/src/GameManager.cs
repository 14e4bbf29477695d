using UnityEngine;
using System.Collections;
using UnityScript.Lang;

/// <summary>
/// ゲーム本編を管理するスクリプト。
/// ゲームのプレイ、獲得数計算、別ゲームシーンへの移行などを管理する。
/// </summary>
[System.Serializable]
public class GameManager : ManagerComm {
	/// <summary>
	/// ゲームモードを取得する公開変数。
	/// </summary>
	[System.NonSerialized]
	public static gmode cmode;

	/// <summary>
	/// ステージデータ。
	/// </summary>
	private StageData stg;

	/// <summary>
	/// ゲーム本編ステージ用データ。
	/// </summary>
	private StageDataGame gstg;

	/// <summary>
	/// 動く貯金箱GameObject。
	/// </summary>
	private GameObject don;

	/// <summary>
	/// 背景。
	/// </summary>
	private GameObject back;

	/// <summary>
	/// 背景加速演出用アニメーションのGameObject。
	/// </summary>
	private GameObject backAcce;

	/// <summary>
	/// ふたGameObject。
	/// </summary>
	private GameObject futa;

	/// <summary>
	/// 動くオブジェクトのGameObject配列。
	/// </summary>
	private Array moveObject;

	/// <summary>
	/// ふたを開ける演出用パーティクルエフェクト。
	/// </summary>
	[SerializeField]
	private GameObject bombEffect;

	/// <summary>
	/// ボーナス加算演出用パーティクルエフェクト。
	/// </summary>
	[SerializeField]
	private GameObject parSmallBombEffect;

	/// <summary>
	/// ゲーム終了時に計算される最終のスコアを公開するメソッド。
	/// </summary>
	/// <returns>確定した最終のスコア。</returns>
	public override int GetSettledScore() { return settledScore; }

	/// <summary>
	/// 最終スコア。
	/// </summary>
	private int settledScore;

	/// <summary>
	/// 個人別の順位を取得する公開メソッド。
	/// </summary>
	/// <returns>個人別の順位。</returns>
	public override int GetPersonalRank() { return personalRank; }

	/// <summary>
	/// 個人別の順位。1位は0。
	/// </summary>
	private int personalRank;

	/// <summary>
	/// 称号のインデックスを公開するメソッド。
	/// </summary>
	/// <returns>称号のインデックス。</returns>
	public override int GetMarkIdx() { return markIdx; }

	/// <summary>
	/// 称号のインデックス。
	/// </summary>
	private int markIdx;

	/// <summary>
	/// 称号の名称の配列。
	/// </summary>
	private string[] markName;

	/// <summary>
	/// 称号の名称の配列・英語版。
	/// </summary>
	[SerializeField]
	private string[] markName_en;

	/// <summary>
	/// 称号の名称の配列・日本語版。
	/// </summary>
	[SerializeField]
	private string[] markName_ja;

	/// <summary>
	/// ガチャメダルの枚数を公開するメソッド。
	/// </summary>
	/// <returns>ガチャメダルの枚数。</returns>
	public override int GetGachaCount() { return gachaCount; }

	/// <summary>
	/// スコア達成で獲得したガチャメダルの枚数を公開するメソッド。
	/// </summary>
	/// <returns>スコア達成で獲得したガチャメダルの枚数。</returns>
	public override int GetGachaCountScore() { return gachaCountScore; }

	/// <summary>
	/// エンゼルピヨで獲得したガチャメダルの枚数を公開するメソッド。
	/// </summary>
	/// <returns>エンゼルピヨで獲得したガチャメダルの枚数。</returns>
	public override int GetGachaCountAngel() { return gachaCountAngel; }

	/// <summary>
	/// ガチャメダルの枚数。
	/// </summary>
	private int gachaCount;

	/// <summary>
	/// スコア達成で獲得したガチャメダルの枚数。
	/// </summary>
	private int gachaCountScore;

	/// <summary>
	/// エンゼルピヨで獲得したガチャメダルの枚数。
	/// </summary>
	private int gachaCountAngel;

	/// <summary>
	/// 特大スコアのインデックスを公開するメソッド。
	/// </summary>
	/// <returns>特大スコアのインデックス。</returns>
	public override int GetBigTalteniaIdx() { return bigTalteniaIdx; }

	/// <summary>
	/// 特大スコア。降ってきたら特別演出。
	/// </summary>
	private int bigTalteniaIdx;

	/// <summary>
	/// 指定の順位のハイスコアを公開するメソッド。
	/// </summary>
	/// <param name="idx">順位のインデックス。</param>
	/// <returns>現在のゲームモードでのハイスコア。</returns>
	public override int GetHighScore(int idx) {
		// Any gameMode other than 0 reads the Advance table, matching the split used when the
		// scores are saved.
		if (Manager.gameMode != (int)eGameMode.Classic){ return stg.arrHighScoreAdvance[idx]; }
		return stg.arrHighScoreClassic[idx];
	}

	/// <summary>
	/// ゲーム中にドンの穴に落ちたひよこの数。
	/// </summary>
	private int shootedTaltenia;

	/// <summary>
	/// ゲーム中にドンの穴に落ちたひよこの数を公開するメソッド。
	/// </summary>
	public override int GetScore() { return (shootedTaltenia - falledTaltenia); }

	/// <summary>
	/// ゲーム中がドンから落ちたひよこの数。
	/// </summary>
	private int falledTaltenia;

	/// <summary>
	/// ゲーム中に失ったライフを公開するメソッド。
	/// </summary>
	/// <returns>ゲーム中に失ったライフ。</returns>
	public override int GetLife() { return life; }

	/// <summary>
	/// ドンの穴に落ちたひよこの数と合わせた減るライフ。
	/// </summary>
	private int life;

	/// <summary>
	/// 最大のライフ数を公開するメソッド。
	/// </summary>
	/// <returns>最大のライフ数。</returns>
	public override int GetLifeMax() { return lifeMax; }

	/// <summary>
	/// 表示する最大のライフ数。
	/// </summary>
	private int lifeMax = 10;

	/// <summary>
	/// 使用できるストック数を公開するメソッド。
	/// </summary>
	/// <returns>使用できるストック数。</returns>
	public override int GetStockNum() { return stockNum; }

	/// <summary>
	/// 使用できるストック数。
	/// </summary>
	private int stockNum = 3;

	/// <summary>
	/// 各ライフのエフェクト中フラグの配列。
	/// </summary>
	private bool[] arrIsLifeEffecting;

	/// <summary>
	/// 二匹目の有効フラグ。
	/// </summary>
	private bool isvNext;

	/// <summary>
	/// 二匹目のエフェクト中フラグ。二匹目を出すときのエフェクト中に有効になる。
	/// </summary>
	private bool isNextEffecting;

	/// <summary>
	/// メインカメラのGameObject。
	/// </summary>
	[SerializeField]
	private GameObject mc;

	/// <summary>
	/// 注視点のGameObject。
	/// </summary>
	[SerializeField]
	private GameObject cameraTarget;

	/// <summary>
	/// ひよこを出す位置のGameObject。
	/// </summary>
	[SerializeField]
	private GameObject gun;

	/// <summary>
	/// カメラの移動を管理する内部変数。
	/// </summary>
	private float cameraDegree;

	/// <summary>
	/// カメラ移動のフラグ。
	/// </summary>
	private bool isMovingCamera = false;

	/// <summary>
	/// カメラ移動の内部変数。始めの位置。
	/// </summary>
	private Vector2 px_st;

	/// <summary>
	/// カメラ移動の内部変数。始めの位置。
	/// </summary>
	private Vector2 py_st;

	/// <summary>
	/// 次に出すひよこのインデックス。
	/// </summary>
	private int taltenia_count = 0;

	/// <summary>
	/// カメラを最初の位置に戻すためにStartで初期位置を保存しておく内部変数。
	/// </summary>
	private Vector3 cameraOriginalPosition;

	/// <summary>
	/// カメラを最初のAngleに戻すためにStartで初期Angleを保存しておく内部変数。
	/// </summary>
	private Quaternion cameraOriginalRotation;

	/// <summary>
	/// その他SEをまとめたGameObject。
	/// </summary>
	private GameObject snd;

	/// <summary>
	/// 出すことのできるひよこが並んだ配列。
	/// </summary>
	[SerializeField]
	private GameObject[] arrTaltenia;

	/// <summary>
	/// 次に出すひよこが並んだ配列。先頭が次に出すひよこ。
	/// </summary>
	private Array arrNextTaltenia;

	/// <summary>
	/// ストックに保存できるひよこが並んだ配列。
	/// </summary>
	private Array arrStockTaltenia;

	/// <summary>
	/// BGMのAudioSource。
	/// </summary>
	private AudioSource soundBGM;

	/// <summary>
	/// 開始を知らせるAudioSource。
	/// </summary>
	private AudioSource startWhistle;

	/// <summary>
	/// 終了を知らせるAudioSource。
	/// </summary>
	private AudioSource endWhistle;

	/// <summary>
	/// BGMのピッチのオリジナル値。ゲームオーバー間近になるとピッチを変える演出が入るのでオリジナルを保存しておく。
	/// </summary>
	private float originalPitch;

	/// <summary>
	/// 称号を取得する境目のスコアが並んだ配列。
	/// </summary>
	[SerializeField]
	private int[] markValue;

	/// <summary>
	/// 称号を取得した時にもらえるガチャメダルの枚数が並んだ配列。
	/// </summary>
	[SerializeField]
	private int[] gachaValue;

	/// <summary>
	/// 特大スコアを取得する境目のスコアが並んだ配列。
	/// </summary>
	[SerializeField]
	private int[] bigTalteniaValue;

	/// <summary>
	/// 特大スコアを取得した時にドンに落ちてくるPrefabが並んだ配列。
	/// </summary>
	[SerializeField]
	private GameObject[] bigTaltenia;

	/// <summary>
	/// 一位を取得した時にドンに落ちてくる王冠PrefabのArray。
	/// </summary>
	[SerializeField]
	private GameObject[] crownTaltenia;

	/// <summary>
	/// ドンに出すひよこが入れられるGameObject。管理上親になれるGameObject。
	/// </summary>
	private GameObject talteniaManager;

	/// <summary>
	/// ドンのひよこを動かすカウンタ。
	/// </summary>
	private int count;

	/// <summary>
	/// ドンのひよこを動かすカウント。このフレーム数経つごとにドンの中のひよこを動かす。
	/// </summary>
	private int st_count = 80;

	/// <summary>
	/// ふたが開いているか判別する内部変数。
	/// </summary>
	private bool isBombed;

	/// <summary>
	/// 称号の有効フラグ。
	/// </summary>
	private bool isvMark;

	/// <summary>
	/// 称号の有効フラグを公開する。
	/// </summary>
	/// <returns>称号の有効フラグ。</returns>
	public override bool GetIsvMark() { return isvMark; }

	/// <summary>
	/// ひよこ次回表示の有効フラグ。
	/// </summary>
	private bool isvNextTaltenia;

	/// <summary>
	/// ひよこ次回表示の有効フラグを公開する。
	/// </summary>
	/// <returns>ひよこ次回表示の有効フラグ。</returns>
	public override bool GetIsvNextTaltenia() { return isvNextTaltenia; }

	/// <summary>
	/// 選んだステージのインデックス。
	/// </summary>
	private int stage_index;

	/// <summary>
	/// GameCenterを認証したか判定する。
	/// </summary>
	[System.NonSerialized]
	public static bool isGameCenterAuth = false;

	/// <summary>
	/// 画面の縦横比から決まるドンとひよこの拡大率。
	/// </summary>
	private float mottoScale;

	/// <summary>
	/// カメラの最低の高さ。
	/// </summary>
	private float cameraMinHeight = 2f;

	/// <summary>
	/// カメラの最高の高さ。
	/// </summary>
	private float cameraMaxHeight = 3.8f;

	/// <summary>
	/// 開始時にカメラの高さに加えるオフセット。
	/// </summary>
	private float cameraHeightOffset = 0.4f;

	/// <summary>
	/// 背景を表示するときのカメラのfarClipPlane。
	/// </summary>
	private float farClipPlane = 10f;

	/// <summary>
	/// 背景の拡大率。
	/// </summary>
	private float backScale = 0.7f;

	/// <summary>
	/// 背景の高さのオフセット。
	/// </summary>
	private float backHeightOffset = 0.85f;

	/// <summary>
	/// 起動開始時に呼ばれる、もっと！ぴよ盛りのオリジナルメソッド。
	/// </summary>
	/// <param name="_stage_index">選んだステージのインデックス。</param>
	public override void StartGameManager (int _stage_index) {
		base.StartManager();
		cmode = gmode.Waiting;
		// −π/2 places the camera on the negative z side. The zero-delta moveCamera call that
		// follows snaps the camera to that angle, keeping its current distance from the y axis.
		cameraDegree = -(1.5707964f);
		moveCamera(new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0));
		Vector3 v = mc.transform.position;
		// The offset is applied once, before the pose is saved. StartPrepare restores this saved
		// pose each round, so the offset never builds up.
		v.y = (mc.transform.position.y + cameraHeightOffset);
		mc.transform.position = v;
		mc.transform.LookAt(cameraTarget.transform);
		cameraOriginalPosition = mc.transform.position;
		cameraOriginalRotation = mc.transform.rotation;
		this.mgr = (Manager)Comm.GetManager();
		stage_index = _stage_index;
		stg = mgr.stgs[_stage_index];
		GameObject dataPref = (GameObject)Resources.Load("prefab/Game/StageData/" + stg.stageTag);
		gstg = (StageDataGame)dataPref.GetComponent(typeof(StageDataGame));
		gstg.Init();
		if (gstg.arrTaltenia.Length > 0){ arrTaltenia = gstg.arrTaltenia; }
		soundBGM = GetAudioSource("BGM");
		if (gstg.bgm){ soundBGM.clip = gstg.bgm; }
		// The Christmas track replaces the stage track between 11/20 and 12/31, but only when the
		// stage provides one.
		if (Comm.isInTime("11/20", "12/31") && gstg.bgmXmas){ soundBGM.clip = gstg.bgmXmas; }
		// The pitch is saved after the clip is chosen. StartGame and Recovery restore it after the
		// low-life speed-up in TalteniaFalled.
		originalPitch = soundBGM.pitch;
		startWhistle = GetAudioSource("WhistleS");
		if (gstg.startWhistle != string.Empty){ startWhistle = GetAudioSource(gstg.startWhistle); }
		endWhistle = GetAudioSource("WhistleL");
		if (gstg.endWhistle != string.Empty){ endWhistle = GetAudioSource(gstg.endWhistle); }
		float sv = 1.05f;
		float sMax = 0.05f;
		// The scale widens with the screen aspect, measured from 9:16 (0.5625), and is clamped to
		// 1.05–1.10. For example, 3:4 gives 1.05 + (0.75 − 0.5625) / 2 = 1.14, which is clamped to
		// 1.10. A screen narrower than 9:16 stays at 1.05.
		mottoScale = sv + (mgr.GetScreenWidth() / mgr.GetScreenHeight() - 0.5625f) / 2;
		if (mottoScale < sv) { mottoScale = sv; }
		if (mottoScale > (sv + sMax)) { mottoScale = sv + sMax; }
		if (Manager.isvBackModel == (int)eIsvBackModel.Visible){
			if (gstg.back != string.Empty){ back = (GameObject)Instantiate(Resources.Load("prefab/Game/Back/" + gstg.back), new Vector3(0, 0, 0), Quaternion.identity); }
			else{ back = (GameObject)Instantiate(Resources.Load("prefab/Game/Back/Wafu"), new Vector3(0, 0, 0), Quaternion.identity); }
			if (!back){ Debug.LogError("back is not found."); }
			back.transform.localScale *= backScale;
			Vector3 bp = back.transform.position;
			bp.y = back.transform.position.y + backHeightOffset;
			back.transform.position = bp;
			mc.camera.farClipPlane = farClipPlane;
			back.transform.parent = this.gameObject.transform;
			if (gstg.backAcce){
				backAcce = (GameObject)Instantiate(gstg.backAcce);
				backAcce.transform.localScale *= backScale;
				Vector3 bp2 = backAcce.transform.position;
				bp2.y = backAcce.transform.position.y + backHeightOffset;
				backAcce.transform.position = bp2;
				backAcce.transform.parent = this.gameObject.transform;
			}
		} else {
			mc.camera.farClipPlane = 10.0f;
		}
		// markName refers to the same array as the chosen language array. The loop below copies
		// each element onto itself, so markName_en and markName_ja must have the same length.
		if (Manager.lang == "ja"){ markName = markName_ja; }
		else{ markName = markName_en; }
		for (int i = 0; i < markName.Length; i++) {
			if (Manager.lang == "ja") { markName[i] = markName_ja[i]; } else { markName[i] = markName_en[i]; }
		}
		talteniaManager = this.gameObject.transform.FindChild("TalteniaManager").gameObject;
		// The effect is replaced before the inactive copy is made, so the copy and the one
		// BombTaltenia instantiates come from the stage's effect when it has one.
		if (gstg.bomb_gameOver){ bombEffect = gstg.bomb_gameOver; }
		GameObject be = (GameObject)Instantiate(bombEffect);
		be.SetActive(false);
		be.transform.parent = this.gameObject.transform;
		GameObject parbe = (GameObject)Instantiate(parSmallBombEffect);
		parbe.SetActive(false);
		parbe.transform.parent = this.gameObject.transform;
		StartPrepare();
	}

	/// <summary>
	/// キー文字列からAudioSourceを取得する。
	/// </summary>
	/// <param name="s">キー文字列。"BGM"、"WhistleL"など。</param>
	/// <returns>取得したAudioSource。</returns>
	public override AudioSource GetAudioSource(string s) {
		GameObject gobj = this.gameObject.transform.FindChild("Sound").gameObject;
		GameObject obj = gobj.transform.FindChild(s).gameObject;
		return (AudioSource)obj.transform.GetComponent(typeof(AudioSource));
	}

	/// <summary>
	/// ゲーム本編の貯金箱関連を初期化する。
	/// </summary>
	public override void InitDon() {
		if (don){ Destroy(don); }
		don = (GameObject)Instantiate(Resources.Load("prefab/Game/Stage/" + stg.stageTag), new Vector3(0, 0, 0), Quaternion.identity);
		if (!don){ Debug.LogError("don is not found."); }
		don.transform.localScale *= mottoScale;
		don.transform.parent = this.gameObject.transform;
		futa = don.transform.FindChild("Futa").gameObject;
		if (!futa){ Debug.LogError("futa is not found."); }
		if (!futa.GetComponent("OpenFuta")){ futa.AddComponent("OpenFuta"); }
		moveObject = new Array();
		for (int i = 0; i < gstg.moveObjectName.Length; i++) {
			GameObject tmp = don.transform.FindChild(gstg.moveObjectName[i]).gameObject;
			if (tmp) { moveObject.Add(tmp); } else { Debug.LogError("moveObjectName is not found."); }
		}
	}

	/// <summary>
	/// 更新時に呼ばれるオリジナルメソッド。
	/// </summary>
	public override void Update () {
		Vector2 p;
		if (cmode == gmode.Game || cmode == gmode.GameOver || cmode == gmode.GameOver2){
			if (Input.GetMouseButtonDown(0)){
				p = Input.mousePosition;
				// Taps in the upper part of the screen, above 40% of its height from the bottom,
				// shoot chicks. Drags that start in the bottom third rotate the camera. A touch in
				// the band between does nothing. Shooting is only allowed during Game, but
				// rotating also works on the game-over screens.
				if (p.y > Screen.height * 1.2f / 3){
					if (cmode == gmode.Game){ shoot(p); }
				}
				else if (p.y < Screen.height / 3) {
					isMovingCamera = true;
					px_st = p;
					py_st = p;
				}
			}
			else if (Input.GetMouseButton(0)){
				if (isMovingCamera) {
					p = Input.mousePosition;
					moveCamera(px_st, py_st, p);
					px_st = p;
					py_st = p;
				}
			} else if (Input.GetMouseButtonUp(0)){
				if (isMovingCamera) { isMovingCamera = false; }
			}
		}
		// Every st_count frames (80), one of three random groups of children moves its eyes or
		// feet, chosen at random. The group is the children whose index mod 3 equals r, which
		// spreads the animation over time.
		int c = 3;
		count ++;
		if(count >= st_count && talteniaManager.transform.GetChildCount() > 0){
			int r = Random.Range(0, c);
			for (int i = 0; i < talteniaManager.transform.GetChildCount(); i++) {
				if(i % c == r){
					int move = Random.Range(0, 2);
					if (move == 0){
						MoveTalteniaParts(talteniaManager.transform.GetChild(i), "MoveEye");
					}
					else if (move == 1){
						MoveTalteniaParts(talteniaManager.transform.GetChild(i), "MoveFoot");
					}
				}
			}
			count = 0;
		}
	}

	/// <summary>
	/// ドンに出たひよこの中身を動かす。
	/// </summary>
	/// <param name="trn">親となるTransform。</param>
	/// <param name="func">実行するメソッド名。</param>
	public override void MoveTalteniaParts(Transform trn, string func){
		for (int i = 0; i < trn.GetChildCount(); i++) {
			Transform t = trn.GetChild(i);
			if(t && t.name == "TalteniaBody"){ t.SendMessage(func); }
		}
	}

	/// <summary>
	/// ひよこをドンに出す。
	/// </summary>
	/// <param name="p">タップした座標。</param>
	private void shoot(Vector3 p){
		if ((bool)CanShoot()){
			GameObject taltenia = null;
			Comm.PlaySound("Taltenia");
			shootedTaltenia++;
			float z_max = 0.1f;
			float z_min = -0.3f;
			// The tap height is mapped to how far below the camera the chick starts. A tap at the
			// top of the screen gives 0, and a tap at the bottom edge of the shooting area gives
			// 0.4. A lower tap drops the chick from lower down.
			float z_down = (z_max - z_min) * (Screen.height - p.y) / (Screen.height - Screen.height * 1.2f / 3);
			Vector3 gp = gun.transform.position;
			gp.y = mc.transform.position.y - z_down;
			gun.transform.position = gp;
			taltenia = Comm.InstantiateTaltenia((GameObject)arrNextTaltenia[0], gun.transform.position, gun.transform.rotation, talteniaManager);
			taltenia.transform.localScale *= mottoScale;
			// The shot chick is removed and the queue is refilled right away, so arrNextTaltenia[0] is
			// valid for the next shot and for GetNextTalteniaTexture.
			arrNextTaltenia.Shift();
			ChargeNextTaltenia();
			Vector3 mp = Input.mousePosition;
			mp.z = 0.05f;
			Vector3 target = Camera.main.ScreenToWorldPoint(mp);
			Vector3 dir = (target - mc.transform.position).normalized;
			// The horizontal aim follows the tap, but the upward part is fixed at 0.6 after
			// normalising. The launch angle is therefore always the same, and the speed is only
			// roughly 4.
			dir.y = 0.6f;
			taltenia.rigidbody.velocity = dir * 4;
		}
	}

	/// <summary>
	/// カメラを移動する。
	/// </summary>
	/// <param name="px">左右移動の始めの位置。</param>
	/// <param name="py">上下移動の始めの位置。</param>
	/// <param name="p">移動後の位置。</param>
	private void moveCamera(Vector2 px, Vector2 py, Vector2 p){
		// A 100-pixel horizontal drag turns the camera about one radian. The camera keeps its
		// distance from the vertical axis.
		cameraDegree += (px.x - p.x) / 100;
		float xd = mc.transform.position.x;
		float zd = mc.transform.position.z;
		float len = Mathf.Sqrt(xd * xd + zd * zd);
		Vector3 v = mc.transform.position;
		v.x = len * Mathf.Cos(cameraDegree);
		mc.transform.position = v;
		Vector3 v2 = mc.transform.position;
		v2.z = len * Mathf.Sin(cameraDegree);
		mc.transform.position = v2;
		float heightDelta = (py.y - p.y) * 0.01f;
		float height = mc.transform.position.y + heightDelta;
		// The height change is skipped entirely when it would leave the 2–3.8 range. It is not
		// clamped, so a fast drag near a limit can stop short of that limit.
		if (cameraMinHeight <= height && height <= cameraMaxHeight) {
			Vector3 v3 = mc.transform.position;
			v3.y = mc.transform.position.y + heightDelta;
			mc.transform.position = v3;
		}
		mc.transform.LookAt(cameraTarget.transform);
	}

	/// <summary>
	/// 次に出すひよこのTexture2Dを公開するメソッド。
	/// </summary>
	/// <param name="idx">次に出すひよこの中の取得したいTexture2Dのインデックス。</param>
	/// <returns>指定の次に出すひよこのTexture2D。</returns>
	public override Texture2D GetNextTalteniaTexture(int idx) {
		GameObject gobj = (GameObject)arrNextTaltenia[idx];
		TalteniaDataGame pdg = (TalteniaDataGame)gobj.GetComponent(typeof(TalteniaDataGame));
		return pdg.GetTexture();
	}

	/// <summary>
	/// 出す予定のひよこからBulletPiyoを取得する。
	/// </summary>
	/// <param name="taltenia">BulletSelectorを持つひよこ。</param>
	/// <returns>出す予定のBulletTaltenia。</returns>
	public override GameObject GetBulletFromBulletSet (GameObject taltenia) {
		BulletSelector bs = (BulletSelector)taltenia.GetComponent(typeof(BulletSelector));
		return bs.GetBullet();
	}

	/// <summary>
	/// 次に出すひよこを補充する。
	/// </summary>
	public override void ChargeNextTaltenia() {
		// The queue is kept at four chicks, and arrTaltenia is cycled in order. A prefab with a
		// BulletSelector adds the bullet it picks rather than itself.
		while(arrNextTaltenia.length < 4){
			if (arrTaltenia[taltenia_count].GetComponent(typeof(BulletSelector)) != null){ arrNextTaltenia.Add(GetBulletFromBulletSet(arrTaltenia[taltenia_count])); }
			else{ arrNextTaltenia.Add(arrTaltenia[taltenia_count]); }
			GameObject obj = (GameObject)arrNextTaltenia[0];
			// Only the head of the queue is checked, so the angel sound can play again on every
			// loop that leaves an angel at the front.
			if(obj.name == "angel"){ Comm.PlaySound("Angel"); }
			if (taltenia_count == arrTaltenia.Length - 1){ taltenia_count = 0; }
			else { taltenia_count++; }
		}
	}

	/// <summary>
	/// ひよこをストックに戻せるときにtrueを返すメソッド。
	/// </summary>
	/// <returns>ひよこをストックに戻せるならばtrue。</returns>
	public override bool IsButtonStockEnable() {
		bool flag = false;
		foreach (GameObject obj in arrStockTaltenia) {
			// Returns true when any stock slot is empty. An empty slot holds a null entry, which
			// comes from new Array(stockNum) or from UseStockTaltenia.
			if (!obj){ flag = true; }
		}
		GameObject n = arrNextTaltenia[0] as GameObject;
		TalteniaDataGame pdg = (TalteniaDataGame)n.GetComponent(typeof(TalteniaDataGame));
		// Chicks marked StockButtonDisable can never be stocked, even when a slot is free.
		if (pdg.StockButtonDisable){ flag = false; }
		return flag;
	}

	/// <summary>
	/// ストックのひよこのTexture2Dを公開する。
	/// </summary>
	/// <param name="idx">ストックのひよこのインデックス。</param>
	/// <returns>指定のインデックスのストックのひよこのTexture2D。空の場合はnull。</returns>
	public override Texture2D GetStockTalteniaTexture(int idx) {
		GameObject gobj = (GameObject)arrStockTaltenia[idx];
		if (!gobj){ return null; }
		TalteniaDataGame pdg = (TalteniaDataGame)gobj.GetComponent(typeof(TalteniaDataGame));
		return pdg.GetTexture();
	}

	/// <summary>
	/// ストックのひよこが入る空のインデックスを公開する。
	/// </summary>
	/// <returns>ストックのひよこが入れる空のインデックス。</returns>
	public override int GetStockFirstEmptyIndex() {
		for (int i = 0; i < arrStockTaltenia.length; i++) {
			if (!(arrStockTaltenia[i] as GameObject)){ return i; }
		}
		return -1;
	}

	/// <summary>
	/// ストックの数を公開する。
	/// </summary>
	/// <returns>ストックの数。</returns>
	public override int GetArrStockNum(){ return arrStockTaltenia.length; }

	/// <summary>
	/// ストックからひよこを使う。
	/// </summary>
	/// <param name="idx">指定のストックのひよこのインデックス。</param>
	/// <returns>1フレームごとに進行するループ処理。</returns>
	public override IEnumerator UseStockTaltenia(int idx) {
		// The stocked chick is put in front of the queue, so it becomes the next shot. The queue
		// grows past four until shots use it up.
		arrNextTaltenia.Unshift(arrStockTaltenia[idx]);
		arrStockTaltenia[idx] = null;
		yield return StartCoroutine(UseStockTalteniaEffect());
	}

	/// <summary>
	/// ストックにひよこを入れる。
	/// </summary>
	/// <returns>1フレームごとに進行するループ処理。</returns>
	public override IEnumerator SetStockTaltenia() {
		// When the stock is full (-1), nothing changes and no effect plays.
		int idx = GetStockFirstEmptyIndex();
		if (idx != -1) {
			arrStockTaltenia[idx] = arrNextTaltenia[0];
			arrNextTaltenia.Shift();
			ChargeNextTaltenia();
			yield return StartCoroutine(SetStockTalteniaEffect(idx));
		}
	}

	/// <summary>
	/// ひよこをドンに出せる場合はtrueを返す。
	/// </summary>
	/// <remarks>戻り値の型はコンパイル用に渡しているのでObjectにしておく。</remarks>
	/// <returns>ひよこをドンに出せる場合はtrue。</returns>
	public override object CanShoot(){ return isvNext; }

	/// <summary>
	/// 二匹目が表示されているか公開する。
	/// </summary>
	/// <returns>二匹目のひよこが表示されていたらtrue。</returns>
	public override bool IsvNext(){ return isvNext; }

	/// <summary>
	/// 二匹目のストックのひよこが演出中か公開する。
	/// </summary>
	/// <returns>二匹目のストックのひよこが演出中はtrue。</returns>
	public override bool IsNextEffecting(){ return isNextEffecting; }

	/// <summary>
	/// 二匹目の位置にストックのひよこが来る演出中フラグを立てるメソッド。
	/// </summary>
	/// <returns>1フレームごとに進行するループ処理。</returns>
	public override IEnumerator UseStockTalteniaEffect() {
		isNextEffecting = true;
		yield return new WaitForSeconds(0.2f);
		isNextEffecting = false;
	}

	/// <summary>
	/// ストックにひよこが来る演出中は二匹目を消すメソッド。
	/// </summary>
	/// <param name="idx">ストックにひよこを入れるインデックス。</param>
	/// <returns>1フレームごとに進行するループ処理。</returns>
	public override IEnumerator SetStockTalteniaEffect(int idx) {
		isvNext = false;
		yield return new WaitForSeconds(0.1f);
		isvNext = true;
	}

	/// <summary>
	/// ゲーム本編を始める準備をする。
	/// </summary>
	public override void StartPrepare () {
		// Chicks left from the last run are removed only when coming from the game-over screen.
		if (cmode == gmode.GameOver){ CleanUp(); }
		cmode = gmode.Prepare;
		InitDon();
		mc.transform.position = cameraOriginalPosition;
		mc.transform.rotation = cameraOriginalRotation;
		arrIsLifeEffecting = new bool[lifeMax];
		for (int i = 0; i < arrIsLifeEffecting.Length; i++) {
			arrIsLifeEffecting[i] = false;
		}
		isvNext = true;
		isNextEffecting = false;
		HideGUI();
		ShowGUI("GUIPrepare");
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// ゲームを開始する。
	/// </summary>
	public override void StartGame() {
		cmode = gmode.Game;
		startWhistle.Play();
		soundBGM.pitch = originalPitch;
		soundBGM.Play();
		futa.SendMessage("MoveStart");
		foreach (GameObject obj in moveObject) {
			obj.SendMessage("Move");
		}
		isMovingCamera = false;
		shootedTaltenia = 0;
		falledTaltenia = 0;
		life = lifeMax;
		isBombed = false;
		arrNextTaltenia = new Array();
		// Stock slots are filled from the player's equipped items in order. More than stockNum
		// valid items would run past the array, so the item settings must stay within three.
		arrStockTaltenia = new Array(stockNum);
		MyPiyos[] mpiyos = MyItemSettings.myItemPiyos;
		int countNum = 0;
		for (int i = 0; i < mpiyos.Length; i++) {
			if (mpiyos[i].groupName != string.Empty && mpiyos[i].prefabName != string.Empty){
				arrStockTaltenia[countNum] = Resources.Load("TalteniaGame/" + mpiyos[i].groupName + "/" + mpiyos[i].prefabName);
				countNum++;
			}
		}
		taltenia_count = 0;
		ChargeNextTaltenia();
		isvNextTaltenia = true;
		count = 0;
		HideGUI();
		ShowGUI("GUIGame");
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// ゲーム終了時の余韻の時間を管理する。
	/// </summary>
	public override void StartWaiting() {
		HideGUI();
		cmode = gmode.Waiting;
		isMovingCamera = false;
		soundBGM.Stop();
		endWhistle.Play();
		Resources.UnloadUnusedAssets();
		StartCoroutine(StartWaitingSub());
	}

	/// <summary>
	/// ゲーム終了時の余韻の時間を管理する。
	/// </summary>
	/// <returns>1フレームごとに進行するループ処理。</returns>
	public override IEnumerator StartWaitingSub(){
		yield return new WaitForSeconds(3);
		// The score is fixed only after the three-second wait. Chicks that fall during Waiting
		// still add to falledTaltenia in TalteniaFalled, so they lower the final score.
		settledScore = shootedTaltenia - falledTaltenia;
		personalRank = 999;
		markIdx = 0;
		gachaCount = 0;
		gachaCountScore = 0;
		gachaCountAngel = 0;
		bigTalteniaIdx = 999;
		Array arr = new Array();
		for (int i = 0; i < Manager.highScoreRecordMax; i++) {
			if (Manager.gameMode == (int)eGameMode.Classic){ arr.Add(stg.arrHighScoreClassic[i]); }
			else{ arr.Add(stg.arrHighScoreAdvance[i]); }
		}
		// The first stored score that the new score equals or beats sets the rank, so a tie takes
		// the higher place. If no entry is beaten, personalRank stays 999, and that value means
		// unranked to FallBigTaltenia and the result screens.
		for (int i = 0; i < arr.length; i++) {
			int h = (int)arr[i];
			if (settledScore >= h){
				personalRank = i;
				break;
			}
		}
		arr.Add(settledScore);
		arr.Sort();
		arr.Reverse();
		// Sorting ascending and then reversing leaves the table highest first. Removing the entry
		// at highScoreRecordMax drops the lowest one after the new score was added.
		arr.RemoveAt(Manager.highScoreRecordMax);
		// Only a new first place is sent to the leaderboard. The board name gets "Classic"
		// appended for gameMode 0 and the bare stage tag otherwise, which matches ShowLeaderBoard.
		if (personalRank == 0){
			if (Manager.gameMode == (int)eGameMode.Classic){ Binding.SendScore((int)arr[0], stg.stageTag + "Classic"); }
			else{ Binding.SendScore((int)arr[0], stg.stageTag.ToString()); }
		}
		if (Manager.gameMode == (int)eGameMode.Classic){ stg.arrHighScoreClassic = (int[])arr.ToBuiltin(typeof(int)); }
		else{ stg.arrHighScoreAdvance = (int[])arr.ToBuiltin(typeof(int)); }
		markIdx = GetMarkIdx(settledScore);
		isvMark = false;
		// gachaCountAngel is reset to 0 above and nothing shown adds to it, so the total here
		// equals the score-based medals. gachaCount is added to the saved total before
		// Settings.Save, so it must be final at this point.
		gachaCountScore = gachaValue[markIdx];
		gachaCount += (gachaCountScore + gachaCountAngel);
		Manager.gachaTotalCount += gachaCount;
		for (int i = 0; i < bigTalteniaValue.Length; i++) {
			// A big chick needs an exact score match. bigTalteniaIdx stays 999 when no value matches,
			// and FallBigTaltenia uses 999 to skip the big chick.
			if (settledScore == bigTalteniaValue[i]){
				bigTalteniaIdx = i;
				break;
			}
		}
		// The sorted high scores and the gacha total are written before the game-over screen
		// opens. The screen reads them through GetHighScore and the getters.
		Settings.Save();
		StartGameOver();
		yield return StartCoroutine(ShowMark());
	}

	/// <summary>
	/// リーダーボードを表示する。
	/// </summary>
	public override void ShowLeaderBoard(){
		if (Manager.gameMode == (int)eGameMode.Classic){ Binding.ShowLeadersBoard(stg.stageTag + "Classic"); }
		else{ Binding.ShowLeadersBoard(stg.stageTag.ToString()); }
	}

	/// <summary>
	/// 時間経過で称号を表示する。
	/// </summary>
	/// <returns>1フレームごとに進行するループ処理。</returns>
	public override IEnumerator ShowMark() {
		yield return new WaitForSeconds(1.2f);
		isvMark = true;
		if(cmode == gmode.GameOver) { Comm.PlaySound("Tsuzumi"); }
	}

	/// <summary>
	/// スコアから称号のインデックスを取得して公開するメソッド。
	/// </summary>
	/// <param name="s">スコア。</param>
	/// <returns>称号のインデックス。</returns>
	public override int GetMarkIdx(int s) {
		// The scan runs from the highest threshold down and stops at index 1. A score must be
		// strictly greater than markValue[idx] to earn that title, so a score equal to a threshold
		// falls one title lower. Index 0 is the fallback, so markValue[0] is never compared. The
		// result also indexes gachaValue and markName, so all three arrays must have the same
		// length.
		for (int idx = markValue.Length - 1; idx > 0; idx--) {
			if (s > markValue[idx]) { return idx; }
		}
		return 0;
	}

	/// <summary>
	/// ゲームオーバー画面を開く。
	/// </summary>
	public override void StartGameOver () {
		cmode = gmode.GameOver;
		HideGUI();
		ShowGUI("GUIGameOver");
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// ランキング画面を開く。
	/// </summary>
	public override void StartRankingP () {
		cmode = gmode.RankingP;
		HideGUI();
		ShowGUI("GUIRankingP");
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// ランキング画面を開く。
	/// </summary>
	public override void ShowAndroidWRanking () {
		cmode = gmode.RankingW;
		HideGUI();
		ShowGUI("GUIRankingAndW");
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// タイトル画面に戻る。
	/// </summary>
	/// <param name="m">戻ったときに開くタイトルのモード。</param>
	public override void BackToTitle (tmode m) {
		if (cmode == gmode.GameOver){ CleanUp(); }
		mgr.StartTitleManager(m);
	}

	/// <summary>
	/// ガチャ画面に移行する。
	/// </summary>
	public override void StartGacha () {
		if (cmode == gmode.GameOver){ CleanUp(); }
		mgr.StartGachaManagerFromGame(stage_index);
	}

	/// <summary>
	/// 存在しているひよこを探して削除する。シーン移動するときに削除する。
	/// </summary>
	private void CleanUp(){
		GameObject[] taltenia = GameObject.FindGameObjectsWithTag("Taltenia");
		foreach (GameObject gobj in taltenia) {
			Destroy(gobj);
		}
		GameObject[] taltenia2 = GameObject.FindGameObjectsWithTag("Taltenia2");
		foreach (GameObject gobj in taltenia2) {
			Destroy(gobj);
		}
	}

	/// <summary>
	/// ドンから落ちたひよこが衝突した時。
	/// </summary>
	/// <param name="coll">ひよこに接触した何かのCollider。</param>
	/// <returns>1フレームごとに進行するループ処理。</returns>
	public override IEnumerator TalteniaFalled(Collider coll) {
		// The chick is always destroyed. Lives and the fall count only change while playing or
		// waiting, so falls on the result screens do not change the score.
		Destroy(coll.gameObject);
		if(cmode == gmode.Game){
			// life never goes below 0. StartWaiting runs only when this fall brings life to 0, so
			// it cannot start twice.
			if(life > 0){ life--; }
			falledTaltenia++;
			if(life > 0){
				// A dropped angel adds a penalty chick to the front of the queue. The penalty is a
				// bomb by default, or the stage's penalty prefab, or the bullet picked by that
				// prefab's selector.
				if (coll.gameObject.name == "angel"){
					Comm.PlaySound("AngelFall");
					GameObject obj = null;
					if (gstg.penaltyTaltenia == string.Empty){ obj = (GameObject)Resources.Load("TalteniaGame/Item/bomb"); }
					else {
						GameObject tmp = (GameObject)Resources.Load("TalteniaGame/" + gstg.penaltyTaltenia);
						if(null != tmp.GetComponent(typeof(BulletSelector))){
							((BulletSelector)tmp.GetComponent(typeof(BulletSelector))).Init();
							obj = GetBulletFromBulletSet(tmp);
						}else{
							obj = tmp;
						}
					}
					arrNextTaltenia.Unshift(obj);
					yield return StartCoroutine(UseStockTalteniaEffect());
				} else {
					Comm.PlaySound("WhistleS");
				}
				// The BGM plays faster when two or fewer lives are left. Recovery restores the
				// pitch once life goes above 2.
				if(life <= 2){ soundBGM.pitch = originalPitch + 0.2f; }
			} else if (life == 0){ StartWaiting(); }
		} else if (cmode == gmode.Waiting){ falledTaltenia++; }
	}

	/// <summary>
	/// 次に出すひよこが輝くかどうか判定する。
	/// </summary>
	/// <remarks>特殊なPiyoは輝かせるので、特殊の判定に使う。</remarks>
	/// <returns>次に出すひよこが輝くならばtrue。</returns>
	public override bool IsNextBlink(){
		GameObject n = arrNextTaltenia[0] as GameObject;
		return n.name == "angel";
	}

	/// <summary>
	/// 小バクダンがバクダンにあたった時。
	/// </summary>
	/// <param name="objBomb">小バクダンをDestroyする。</param>
	public override void SmallBombTalteniaBombed(GameObject objBomb) {
		if(objBomb){
			Destroy(objBomb);
			// A small bomb destroyed this way no longer counts as a shot chick, so it lowers the
			// score.
			shootedTaltenia--;
		}
	}

	/// <summary>
	/// バクダンのひよこが落とされたときのゲームを終了する演出。
	/// </summary>
	/// <returns>1フレームごとに進行するループ処理。</returns>
	public override IEnumerator BombTaltenia() {
		if(bombEffect){ Instantiate(bombEffect); }
		Rigidbody rig = null;
		for (int i = 0, n = GameObject.FindGameObjectsWithTag("Taltenia").Length; i < n; i++) {
			// FixedJoints are removed so the stacked chicks separate before the upward force
			// scatters them.
			Component[] joints = GameObject.FindGameObjectsWithTag("Taltenia")[i].GetComponents(typeof(FixedJoint));
			for (int j = 0; j < joints.Length; j++) {
				Destroy(joints[j]);
			}
			rig = (Rigidbody)GameObject.FindGameObjectsWithTag("Taltenia")[i].GetComponent(typeof(Rigidbody));
			rig.AddForce(new Vector3(Random.Range(-100, 100), 800.0f, Random.Range(-100, 100)));
		}
		for (int i = 0, n = GameObject.FindGameObjectsWithTag("Taltenia2").Length; i < n; i++) {
			rig = (Rigidbody)GameObject.FindGameObjectsWithTag("Taltenia2")[i].GetComponent(typeof(Rigidbody));
			rig.AddForce(new Vector3(Random.Range(-100, 100), 800.0f, Random.Range(-100, 100)));
		}
		if (gstg.bombObject != null){
			for (int i = 0; i < gstg.bombObject.Length; i++) {
				if (gstg.bombObject[i] != null){
					BombObject bo = gstg.bombObject[i];
					Transform t = don.transform.FindChild(bo.objName);
					if (t != null){
						GameObject o = t.gameObject;
						if (null != o.GetComponent(typeof(Rigidbody))){
							Rigidbody r = (Rigidbody)o.GetComponent(typeof(Rigidbody));
							if (r.isKinematic){ r.isKinematic = false; }
						}else{
							o.AddComponent(typeof(Rigidbody));
						}
						o.rigidbody.WakeUp();
						o.rigidbody.AddForce(bo.force * bo.vec);
						Destroy(o, 0.2f);
					}
				}
			}
		}
		yield return StartCoroutine(FallBigTaltenia());
	}

	/// <summary>
	/// 特大ひよこを落とすゲーム終了の演出。
	/// </summary>
	/// <returns>1フレームごとに進行するループ処理。</returns>
	public override IEnumerator FallBigTaltenia() {
		yield return new WaitForSeconds(4);
		// isBombed lets the normal game-over finale drop at most one big object per run. GameOver2
		// skips that check.
		if((!isBombed && cmode == gmode.GameOver) || cmode == gmode.GameOver2){
			GameObject obj = null;
			float s;
			isBombed = true;
			// Ranks 0–2 get a crown, so crownTaltenia needs at least three entries. Otherwise a
			// matched big chick falls, and it grows by 0.5 with each index. Otherwise there is a
			// one-in-five chance of the stage's own big chick.
			if (personalRank < 3) {
				obj = Comm.InstantiateTaltenia(crownTaltenia[personalRank], new Vector3(0, 5, 0), Quaternion.Euler(0, 0, 0), talteniaManager);
				obj.transform.rigidbody.mass = 10.0f;
				s = 3.0f;
				obj.transform.localScale = new Vector3(s, s, s);
			} else if (bigTalteniaIdx != 999) {
				obj = Comm.InstantiateTaltenia(bigTaltenia[bigTalteniaIdx], new Vector3(0, 5, 0), Quaternion.Euler(0, 0, 180), talteniaManager);
				obj.transform.rigidbody.mass = 10.0f;
				s = 3.0f + 0.5f * bigTalteniaIdx;
				obj.transform.localScale = new Vector3(s, s, s);
			} else {
				if (Random.Range(0, 5) == 0 && gstg.fallBigTaltenia){
					obj = Comm.InstantiateTaltenia(gstg.fallBigTaltenia, new Vector3(0, 5, 0), Quaternion.Euler(0, 0, 0), talteniaManager);
					obj.transform.rigidbody.mass = 10.0f;
					s = 3.0f;
					obj.transform.localScale = new Vector3(s, s, s);
				}
			}
		}
	}

	/// <summary>
	/// Taltenia、Taltenia2タグを持つGameObjectのRigidbodyをWakeUpで起こす。
	/// </summary>
	public override void AllTalteniaWakeUp() {
		GameObject[] taltenia = GameObject.FindGameObjectsWithTag("Taltenia");
		foreach (GameObject gobj in taltenia) {
			if(gobj){ gobj.rigidbody.WakeUp(); }
		}
		GameObject[] taltenia2 = GameObject.FindGameObjectsWithTag("Taltenia2");
		foreach (GameObject gobj in taltenia2) {
			if(gobj){ gobj.rigidbody.WakeUp(); }
		}
	}

	/// <summary>
	/// 指定のライフが回復の演出中か公開する。
	/// </summary>
	/// <param name="idx">ライフのインデックス。</param>
	/// <returns>指定のライフが演出中はtrue。</returns>
	public override bool IsLifeEffecting(int idx) { return arrIsLifeEffecting[idx]; }

	/// <summary>
	/// ライフを1回復する。
	/// </summary>
	/// <returns>1フレームごとに進行するループ処理。</returns>
	public override IEnumerator Recovery() {
		// Life can only recover while between 1 and 9, so it never goes past 10 and a run that has
		// ended does not come back. The effect flag uses the new life's zero-based slot.
		if (1 <= life && life <= 9) {
			life++;
			if (2 < life && life <= 10) { soundBGM.pitch = originalPitch; }
			yield return StartCoroutine(RecoverySub(life - 1));
		}
	}

	/// <summary>
	/// 回復したライフの演出中フラグを一定時間立てる。
	/// </summary>
	/// <param name="idx">ライフのインデックス。</param>
	/// <returns>1フレームごとに進行するループ処理。</returns>
	public override IEnumerator RecoverySub(int idx) {
		arrIsLifeEffecting[idx] = true;
		yield return new WaitForSeconds(0.5f);
		arrIsLifeEffecting[idx] = false;
	}

	/// <summary>
	/// Twitter投稿するメソッド。
	/// </summary>
	public override void CallTwitter() {
		string e = GetSnsString();
		if(Manager.lang == "ja"){ e += WWW.EscapeURL(" #ぴよ盛り"); }
		else{ e += WWW.EscapeURL(" #PIYOMORI"); }
		Comm.CallTwitter(e);
	}

	/// <summary>
	/// Facebook投稿するメソッド。
	/// </summary>
	public override void CallFacebook() {
		string e = GetSnsString();
		Comm.CallFacebook(e);
	}

	/// <summary>
	/// LINE投稿するメソッド。
	/// </summary>
	public override void CallLine() {
		string e = GetSnsString();
		Comm.CallLine(e);
	}

	/// <summary>
	/// SNS投稿に使う定型文を作って公開するメソッド。
	/// </summary>
	/// <returns>SNS投稿に使う定型文。</returns>
	public override string GetSnsString() {
		string e = string.Empty;
		string str = string.Empty;
		if (Application.platform == RuntimePlatform.IPhonePlayer){ str = "iPhone"; }
		else if (Application.platform == RuntimePlatform.Android){ str = "Android"; }
		if(Manager.lang == "ja"){ e = str + "アプリ【もっと!ぴよ盛り】" + GetStageName() + "でひよこを" + settledScore + "匹盛りました。称号：" + GetMarkName(); }
		else{ e = str + " APP MORE!PIYOMORI " + GetStageName() + " My Score:" + settledScore + " Level:" + GetMarkName(); }
		// The whole message is URL-escaped here. CallTwitter adds an escaped hashtag afterwards,
		// so the hashtag must not be escaped twice.
		return WWW.EscapeURL(e);
	}

	/// <summary>
	/// ステージ名を公開する。
	/// </summary>
	/// <returns>ステージ名。</returns>
	private string GetStageName() {
		return stg.stageName;
	}

	/// <summary>
	/// 称号名を公開する。
	/// </summary>
	/// <returns>称号名。</returns>
	private string GetMarkName() {
		return markName[markIdx];
	}

	/// <summary>
	/// ステージのタグを返す。
	/// </summary>
	/// <returns>ステージのタグ。</returns>
	public override string GetStageTag() {
		return stg.stageTag.ToString();
	}

}
