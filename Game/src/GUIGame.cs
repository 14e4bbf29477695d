/*
 * Draws the in-game HUD each frame with Unity's immediate-mode GUILayout, reading all state from
 * the GameManager found by tag in Start and sending clicks back to it. The top row holds the
 * next-piece preview, lives and score, with the preview and score swapped by
 * Manager.nextTalteniaPosition. The bottom row holds the stock button, the stock slots and a
 * two-step give-up prompt. After the main area closes, a second full-screen area may draw a
 * backdrop over the preview while the GameManager reports a next-piece effect.
 */
using UnityEngine;

// ゲーム画面のインターフェース
[System.Serializable]
public class GUIGame : GUIComm {

	private GameManager gmgr;

	[SerializeField]
	private bbLabel lblNextHeader;
	[SerializeField]
	private bbLabel lblNextHeader2;
	[SerializeField]
	private Texture2D nextArrow;
	[SerializeField]
	private bbNumber lblScore;
	[SerializeField]
	private bbButton buttonStock;
	[SerializeField]
	private Texture2D buttonStockDisable;
	[SerializeField]
	private Texture2D stockBase;
	[SerializeField]
	private bbButton buttonGiveUp;
	[SerializeField]
	private bbButton buttonYes;
	[SerializeField]
	private bbButton buttonNo;
	[SerializeField]
	private bbButton buttonEmpty;
	[SerializeField]
	private Texture2D fp1;
	[SerializeField]
	private Texture2D fpr;
	[SerializeField]
	private Texture2D fp2;
	[SerializeField]
	private Texture2D txNextBack;		// エフェクト用の背景

	private int i;
	/// <summary>
	/// True after the give-up button is pressed; it switches the bottom row to the No/Yes pair
	/// until either one is clicked.
	/// </summary>
	bool isPushGiveUp;

	//////////////////////////////////////////////////////////////

	// 初期設定
	public override void Start() {

		// 基底クラスのメソッドを呼ぶ
		base.Start();

		// ゲームマネージャのインスタンスを取得
		gmgr = (GameManager)GameObject.FindGameObjectWithTag("GameManager").GetComponent(typeof(GameManager));

		// ボタンの初期設定
		lblNextHeader.Init();		// NEXT表示
		lblNextHeader2.Init();		// NEXT表示（反転時）
		lblScore.Init();			// スコア
		buttonStock.Init();			// ストックに入れるボタン
		buttonGiveUp.Init();		// ギブアップボタン
		buttonYes.Init();			// ギブアップ確認
		buttonNo.Init();			// ギブアップ確認
		buttonEmpty.Init();			// 空のボタン

		// ギブアップを押したかどうか
		isPushGiveUp = false;

	} // Start()



	// 画面描画
	public override void OnGUI() {

		// 基底クラスのメソッドを呼ぶ
		base.OnGUI();

		// 最前面にする（画面反転のNEXT表示は除く）
		GUI.depth = 5;

		////////////////////////////////////////////////////

		// 画面
		GUILayout.BeginArea(new Rect(0, 0, sw, sh));
		// nextTalteniaPosition 0 puts NEXT on the left and the score on the right; any other value
		// swaps them.
		GUILayout.Space(5);

		// 上の段
		GUILayout.BeginHorizontal();
		GUILayout.Space(5);

		// NEXT表示
		if(Manager.nextTalteniaPosition == (int)eNextTalteniaPosition.Left) {
			// This pair and the later pair each place exactly one preview and one score, on
			// opposite sides of the life display.
			ShowNextTaltenia();
		} 

		// スコア
		else {
			ShowScore();
		} // if

		// 真ん中に空欄を作る
		GUILayout.FlexibleSpace();

		// 残りの命表示
		ShowLife();

		// 真ん中に空欄を作る
		GUILayout.FlexibleSpace();

		// NEXT表示
		if(Manager.nextTalteniaPosition == (int)eNextTalteniaPosition.Left) {
			ShowScore();
		} 

		// スコア
		else {
			ShowNextTaltenia();
		} // if

		GUILayout.Space(5);
		GUILayout.EndHorizontal();

		// 真ん中に空欄を作る
		GUILayout.FlexibleSpace();


		// 下の段
		GUILayout.BeginHorizontal();

		// ストックボタンなど
		if(gmgr.IsButtonStockEnable()) {		// ストックが使用可能ならば

			// ボタンを表示する
			if(buttonStock.Show() && Boo.Lang.Runtime.RuntimeServices.ToBool(gmgr.CanShoot())) {
				// Show is evaluated first, so the button is drawn every frame; CanShoot is asked
				// only after a click, and a click while it is false does nothing.
				Comm.PlaySound("NextGet");
				StartCoroutine(gmgr.SetStockTaltenia());
			} // if

		}
		else {

			// ストック使用可能でなければ、灰色のボタンを表示する
			GUILayout.Box(buttonStockDisable);

		} // if

		// スペースをあける
		GUILayout.Space(5);

		// 残りのストック表示
		ShowStockTaltenia();

		// 真ん中に空欄を作る
		GUILayout.FlexibleSpace();

		// ギブアップボタンなど
		if(isPushGiveUp == false) {
			if(buttonGiveUp.Show()) {
				Comm.PlaySound("Button");
				isPushGiveUp = true;
			} // if
		}
		else {
			// No is drawn before Yes; both clear the flag, and only Yes calls gmgr.StartWaiting.
			if(buttonNo.Show()) {
				Comm.PlaySound("Button");
				isPushGiveUp = false;
			} // if
			if(buttonYes.Show()) {
				Comm.PlaySound("Button");
				isPushGiveUp = false;
				gmgr.StartWaiting();
			} // if
		} // if

		GUILayout.EndHorizontal();

		// フッター
		GUILayout.Space(5);
		ShowFooter();

		// The area closes before the cover is drawn, because the cover opens its own full-screen
		// area over the same coordinates.
		GUILayout.EndArea();

		/////////////////////////////////////

		// カバー用
		ShowNextTalteniaCover();

	} // OnGUI()



	// 次に出てくるピヨを見せる
	public override void ShowNextTaltenia() {

		GUILayout.BeginVertical();

		// テクスチャ
		GUILayout.Box("", "hdrNEXT");

		// When there is no preview, an 80x80 dummy box keeps the slot the same size so the row
		// does not shift.
		if(gmgr.IsvNext()) {
			if(gmgr.IsNextBlink()) {
				// Sin(Time.time*6) is positive half the time, with a period of about 1.05 seconds:
				// at 0.3 seconds it is about 0.97 and the texture shows; at 0.7 it is about -0.87
				// and the dummy shows.
				if(Mathf.Sin(Time.time*6)>0) {
					GUILayout.Box(gmgr.GetNextTalteniaTexture(0), GUILayout.Height(80), GUILayout.Width(80));
				} else {
					ShowDummyBox(80, 80);
				} // if
			}
			else {
				GUILayout.Box(gmgr.GetNextTalteniaTexture(0), GUILayout.Height(80), GUILayout.Width(80));
			} // if
		}
		else {
			ShowDummyBox(80, 80);
		} // if

		GUILayout.EndVertical();

	} // ShowNextTaltenia()



	// 次のピヨを見せる（カバー用）
	public override void ShowNextTalteniaCover() {

		// Drawn only during a next-piece effect; it repeats the top row's 5-pixel margins so the
		// backdrop lands on the preview's side.
		if(gmgr.IsNextEffecting()) {

			// 画面
			GUILayout.BeginArea(new Rect(0, 0, sw, sh));
			GUILayout.Space(5);

			// 上の段
			GUILayout.BeginHorizontal();
			GUILayout.Space(5);

			// 左に置いてある場合は、スペースで体裁を整える
			if(Manager.nextTalteniaPosition == (int)eNextTalteniaPosition.Right) {
				// Flexible space before the box pushes it to the right edge; the matching space
				// after it for Left pushes it to the left.
				GUILayout.FlexibleSpace();
			} // if

			GUILayout.BeginVertical();
			GUILayout.Space(20);	// 上からのスペース
			GUILayout.Box(txNextBack, GUILayout.Height(80), GUILayout.Width(80));
			GUILayout.EndVertical();

			// 右つめ用のスペースを作る
			if(Manager.nextTalteniaPosition == (int)eNextTalteniaPosition.Left) {
				GUILayout.FlexibleSpace();
			} // if

			GUILayout.Space(5);
			GUILayout.EndHorizontal();

			GUILayout.EndArea();

		} // if

	} // ShowNextTalteniaCover()



	// スコアを見せる
	public override void ShowScore() {

		GUILayout.BeginVertical();

		// テクスチャ
		GUILayout.Box("", "hdrSCORE");

		// ポイント
		lblScore.Show(gmgr.GetScore(), 100);

		GUILayout.EndVertical();
	} // ShowScore()



	// ストック中のピヨ一覧
	public override void ShowStockTaltenia() {

		// A slot with a texture becomes a 60x60 button centred by flexible spaces in a ButtonEmpty
		// group; an empty slot becomes a 90x90 column with stockBase at its bottom.
		for(int i=0; i<gmgr.GetArrStockNum(); i++) {

			if(gmgr.GetStockTalteniaTexture(i) != null) {

				// ボタン用の箱
				GUILayout.BeginVertical("ButtonEmpty");

				// 上からのスペース
				GUILayout.FlexibleSpace();

				// 横
				GUILayout.BeginHorizontal();

				// 左からのスペース
				GUILayout.FlexibleSpace();

				// ボタンセット
				if(GUILayout.Button(gmgr.GetStockTalteniaTexture(i), GUILayout.Width(60), GUILayout.Height(60))) {

					// A click is ignored unless CanShoot; the slot index i is passed to
					// UseStockTaltenia.
					if(Boo.Lang.Runtime.RuntimeServices.ToBool(gmgr.CanShoot())) {
						Comm.PlaySound("NextSet");
						StartCoroutine(gmgr.UseStockTaltenia(i));
					} // if

				} // if

				// 右からのスペース
				GUILayout.FlexibleSpace();

				GUILayout.EndHorizontal();

				// 下からのスペース
				GUILayout.FlexibleSpace();

				GUILayout.EndVertical();

			}
			else {

				GUILayout.BeginVertical(GUILayout.Width(90), GUILayout.Height(90));
				GUILayout.FlexibleSpace();
				GUILayout.Box(stockBase);
				GUILayout.EndVertical();

			} // if

		} // for

	} // ShowStockTaltenia()



	// 残りの命を表示する
	public override void ShowLife() {

		// Full boxes come first, using fpr for any life marked as effecting; fp2 fills the rest up
		// to GetLifeMax. For example, life 2 of max 3 draws two full boxes and one fp2.
		for(int i=0; i<gmgr.GetLife(); i++) {
			if(gmgr.IsLifeEffecting(i)) {
				GUILayout.Box(fpr, GUILayout.Height(40), GUILayout.Width(40));
			}
			else {
				GUILayout.Box(fp1, GUILayout.Height(40), GUILayout.Width(40));
			} // if
		}

		for(int i=0; i< gmgr.GetLifeMax() - gmgr.GetLife(); i++) {
			GUILayout.Box(fp2, GUILayout.Height(40), GUILayout.Width(40));
		}

	} // ShowLife()


} // GUIGame
