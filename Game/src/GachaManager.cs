/*
 * Runs the capsule-machine screen. StartGachaManager loads the Normal list and each Gacha series,
 * turns each rateORG into a running total in rate, and opens GUIGacha. RotateHandle animates the
 * handle and draws an entry by weighted random choice. It then spawns a ball and the item, records
 * whether the item is new or rare, decrements Manager.gachaTotalCount and saves. The static cmode
 * steps from Gacha to Rotate to Taltenia, and PushOk clears the scene and sets it back to Gacha.
 */
using UnityEngine;
using System.Collections;

// ガチャ画面全体の管理
[System.Serializable]
public class GachaManager : ManagerComm {

	/// <summary>
	/// Static, so the current phase is shared and can be read without a reference to this manager.
	/// </summary>
	[System.NonSerialized]
	public static gchmode cmode;

	/// <summary>
	/// The screen that opened the gacha; BackToTitle uses Title1 when it is mode.Game and Title2
	/// otherwise.
	/// </summary>
	private mode callbackManager;
	/// <summary>
	/// Read only by BackToGame, which passes it to StartGameManager.
	/// </summary>
	private int stage_index;
	private bool isNewItem;
	private bool isRare;

	/// <summary>
	/// Normal entries come first, then Gacha1 through Gacha{gachaSeriesNum}; this order decides
	/// which cumulative band each entry gets.
	/// </summary>
	private GameObject[] gachaPiyos;

	[SerializeField]
	private GameObject objHandle;			// 取っ手部分本体
	[SerializeField]
	private GameObject[] objBallPrefab;		// ボール本体のプレハブ

	private GameObject objBall;
	private GameObject objItem;

	[SerializeField]
	private GameObject objParticlePrefab;	// パーティクルのプレハブ

	///////////////////////////////////////////////////////////////

	// 戻り先の画面
	public override mode GetCallBackManager() {

		return callbackManager;

	} // GetCallBackManager()



	// 新しいピヨアイテムを引いた
	public override bool GetIsNewItem() {

		return isNewItem;

	} // GetIsNewItem()



	// レア物を引いた
	public override bool GetIsRare() {

		return isRare;

	} // GetIsRare()



	// GachaManagerの初期化
	public override void StartGachaManager(mode cb) {

		// 基底クラスのメソッドを呼ぶ
		StartManager();

		// 戻りモードの設定
		callbackManager = cb;

		// ManagerComponentを取得
		mgr = (Manager)GameObject.FindGameObjectWithTag("Manager").GetComponent(typeof(Manager));

		// ガチャピヨの取得
		UnityScript.Lang.Array tmp = new UnityScript.Lang.Array();
		tmp = GachaComm.LoadGachaTaltenia(tmp, "Normal");
		for(int i=1; i<=Manager.gachaSeriesNum; i++) {
			tmp = GachaComm.LoadGachaTaltenia(tmp, "Gacha"+i);
		} // for
		gachaPiyos = (GameObject[])tmp.ToBuiltin(typeof(GameObject));

		// すべてのピヨの設定
		foreach(GameObject piyosingle in gachaPiyos) {

			// RateORGに値がない場合は、RateORGをデフォルト値にする
			if(((TalteniaDataGacha)piyosingle.GetComponent(typeof(TalteniaDataGacha))).rateORG == 0) {
				((TalteniaDataGacha)piyosingle.GetComponent(typeof(TalteniaDataGacha))).rateORG = 5;		// デフォルトのガチャ比率
			} // if

		} // foreach

		// Rateの設定
		((TalteniaDataGacha)gachaPiyos[0].GetComponent(typeof(TalteniaDataGacha))).rate = ((TalteniaDataGacha)gachaPiyos[0].GetComponent(typeof(TalteniaDataGacha))).rateORG;
		// Each rate is its own rateORG plus the previous entry's rate, with any rateORG of 0
		// already set to 5 above. So rateORG values 5, 5, 10 become rates 5, 10, 20, and the last
		// rate is the total weight.
		for(int i=1; i<gachaPiyos.Length; i++) {
			((TalteniaDataGacha)gachaPiyos[i].GetComponent(typeof(TalteniaDataGacha))).rate = ((TalteniaDataGacha)gachaPiyos[i].GetComponent(typeof(TalteniaDataGacha))).rateORG + ((TalteniaDataGacha)gachaPiyos[i-1].GetComponent(typeof(TalteniaDataGacha))).rate;
		} // for

		// ガチャ初期設定
		StartGacha();

	} // StartGachaManager()



	// ステージ番号の設定
	public override void SetStageIndex(int idx) {

		stage_index = idx;

	} // SetStageIndex()



	// ガチャ対象リストにアイテムを挿入する
	public override void AddGachaPiyos(UnityScript.Lang.Array tmp, GachaItem[] piyos) {

		for(int i=0; i<piyos.Length; i++) {
			tmp.Add(piyos[i]);
		} // for

	} // AddGachaPiyos()



	// ガチャを開始する
	public override void StartGacha() {

		// ガチャモードの変更
		cmode = gchmode.Gacha;

		// すでに存在しているGUIの削除
		HideGUI();

		// 新しいGUIを表示する
		ShowGUI("GUIGacha");

	} // StartGacha()



	// タイトルへ戻る（ガチャを引き終わる時点）
	public override void BackToTitle() {

		// 表示中のGUIを非表示にする
		HideGUI();

		// 自分を削除
		Destroy(this.gameObject);

		// ゲーム終了後に戻る場合
		if(callbackManager == mode.Game) {
			// Unity defers Destroy to the end of the frame, so this Manager call still runs.
			mgr.StartTitleManager(tmode.Title1);
		}
		else {
			mgr.StartTitleManager(tmode.Title2);
		} // if

	} // BackToTitle()



	// ゲームに戻る（ガチャを引かなかった場合）
	public override void BackToGame() {

		// 表示中のGUIを非表示にする
		HideGUI();

		// 自分を削除
		Destroy(this.gameObject);

		// ゲーム再開
		mgr.StartGameManager(stage_index);

	} // BackToGame()



	// ハンドルを回す
	public override IEnumerator RotateHandle() {

		// 演出中
		cmode = gchmode.Rotate;

		// ハンドルを回す音
		Comm.PlaySound("GachaHandle");

		// ハンドルを回す
		float wait = 0.2f;
		iTween.RotateTo(objHandle, iTween.Hash("x", 360, "time", wait, "islocal", true));
		yield return new WaitForSeconds(wait);

		// 抽選
		int rateMax = ((TalteniaDataGacha)gachaPiyos[gachaPiyos.Length-1].GetComponent(typeof(TalteniaDataGacha))).rate;
		// An integer Random.Range excludes its upper bound, so rand runs from 1 to rateMax and the
		// first entry whose rate is at least rand wins. With rates 5, 10, 20, rand 7 picks index 1
		// and rand 20 picks index 2, so each entry's chance is its rateORG over the total.
		int rand = Random.Range(1, rateMax+1);
		int rate_array_num = 0;
		for(int i=0; i<gachaPiyos.Length; i++) {
			if(rand <= ((TalteniaDataGacha)gachaPiyos[i].GetComponent(typeof(TalteniaDataGacha))).rate) {
				rate_array_num = i;
				break;
			} // if
		} // for

		// レアならば、ボールがでろ・・でないかもしれない
		int ballNum = 0;
		// Rare draws always use ball prefab 3, others use 0 to 2, so objBallPrefab needs at least
		// four entries.
		if(((TalteniaDataGacha)gachaPiyos[rate_array_num].GetComponent(typeof(TalteniaDataGacha))).isRare) {
			ballNum = 3;
		}
		else {
			ballNum = Random.Range(0, 3);	// ボールの写真は4つあるが、最後はレア用なので除外する
		} // if

		// ボールが出る
		objBall = (GameObject)Instantiate(objBallPrefab[ballNum], new Vector3(0, 0.2f, -0.12f), Quaternion.identity);
		// Parented to this object, so destroying the manager also removes the ball.
		objBall.transform.parent = this.gameObject.transform;
		iTween.MoveTo(objBall, iTween.Hash("y", 0.1f, "time", 0.05f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.05f);

		// 音を出す
		Comm.PlaySound("GachaDrop");
		yield return new WaitForSeconds(0.3f);

		// ボールが転がる
		wait = 0.2f;
		iTween.MoveTo(objBall, iTween.Hash("y", 0.44f, "z", -0.7f, "time", wait, "islocal", true));
		yield return new WaitForSeconds(wait);
		yield return new WaitForSeconds(0.3f);

		// ボールが開く
		Comm.PlaySound("Tsuzumi");

		// The ball prefab must have children named BallUp and BallDn; moving them 0.1 apart in
		// world y opens the ball.
		GameObject objBallUp = objBall.transform.FindChild("BallUp").gameObject;
		GameObject objBallDn = objBall.transform.FindChild("BallDn").gameObject;

		float yUp = objBallUp.transform.position.y + 0.1f;
		float yDn = objBallDn.transform.position.y - 0.1f;

		objBallUp.transform.position = new Vector3(objBallUp.transform.position.x, yUp, objBallUp.transform.position.z);
		objBallDn.transform.position = new Vector3(objBallDn.transform.position.x, yDn, objBallDn.transform.position.z);

		// ピヨを出現させる
		objItem = GachaComm.InstantiateTalteniaGacha(gachaPiyos[rate_array_num], objBall.transform.position, new Vector3(0.28f, 0.28f, 0.28f), Quaternion.Euler(-20, 0, 0), objBall);
		GameObject objParticle = (GameObject)Instantiate(objParticlePrefab, objBall.transform.position, Quaternion.Euler(0, 0, 0));
		// Parented to the ball, so PushOk's Destroy(objBall) removes the particles too.
		objParticle.transform.parent = objBall.transform;

		// 新登場かどうか
		if(((TalteniaDataGacha)objItem.GetComponent(typeof(TalteniaDataGacha))).GetGachaTalteniaNum() == 0) {
			isNewItem = true;
		}
		else {
			isNewItem = false;
		} // if

		// レアかどうか
		if(((TalteniaDataGacha)objItem.GetComponent(typeof(TalteniaDataGacha))).GetIsRare()) {
			isRare = true;
		}
		else {
			isRare = false;
		} // if

		// ピヨの当選回数　＋１
		((TalteniaDataGacha)objItem.GetComponent(typeof(TalteniaDataGacha))).IncreaseAndSetGachaTalteniaNum();

		// ガチャを引いた回数を減らす
		Manager.gachaTotalCount--;

		// 保存する
		Settings.Save();

		// ピヨ登場
		cmode = gchmode.Taltenia;

		yield break;

	} // RotateHandle()



	// ピヨの名前を取得する
	public override string GetTalteniaName() {

		// Valid only between a finished draw and PushOk, while objItem is set.
		return ((TalteniaDataGacha)objItem.GetComponent(typeof(TalteniaDataGacha))).piyoname;

	} // GetTalteniaName()



	// ガチャ終了
	public override void PushOk() {

		// ピヨと箱の削除
		Destroy(objItem);
		// Clearing the references keeps GetTalteniaName and the next draw from using destroyed
		// objects.
		objItem = null;
		Destroy(objBall);
		objBall = null;

		// ハンドルの回転を止める
		objHandle.transform.rotation = Quaternion.Euler(-90, 90, 0);

		// ガチャ待機中
		cmode = gchmode.Gacha;

	} // PushOk()



} // GachaManager
