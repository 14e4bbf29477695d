/*
 * Draws the end-of-game screen in two layouts picked by cmode. GameOver is the full results page,
 * with the best score, this run's score with a crown and mark, and buttons for home, retry, bomb,
 * sharing, the official site, gacha, the two ranking screens and hiding the page. GameOver2 is a
 * reduced overlay with only the scores, a back button and the bomb. Start finds the GameManager
 * and initialises each widget; OnGUI then draws one layout per call and passes button presses to
 * GameManager. The isvBomb flag and waitcount counter are shared by both layouts, so the bomb
 * cooldown carries across a layout switch.
 */
using UnityEngine;

[System.Serializable]
public class GUIGameOver : GUIComm {
	
	private GameManager gmgr;
	[System.Serializable]
	public	enum gomode {GameOver, GameOver2}
	/// <summary>
	/// Selects which layout OnGUI draws. Start sets it to GameOver, buttonHide switches to
	/// GameOver2, and buttonBack switches back.
	/// </summary>
	private gomode		cmode;
	
	[SerializeField]	private bbTexture			txCrownHighScore;
	[SerializeField]	private	bbNumber			lblHighScore;
	[SerializeField]	private bbLabel				lblYourScore;
	[SerializeField]	private bbNumber			lblScoreBig;
	[SerializeField]	private bbLabel				lblMori;
	[SerializeField]	private bbLabel				lblTweetScore;
	[SerializeField]	private	bbButton			buttonTwitter;
	[SerializeField]	private	bbButton			buttonFacebook;
	[SerializeField]	private	bbButton			buttonLine;
	[SerializeField]	private	bbButton			buttonOfficial;
	[SerializeField]	private bbTexture			txGacha;
	[SerializeField]	private bbLabel				lblGacha;
	[SerializeField]	private	bbButton			buttonGacha;
	/// <summary>
	/// Indexed by the personal rank, so it needs at least three entries; entry 0 also sizes the
	/// empty box shown for lower ranks.
	/// </summary>
	[SerializeField]	private	bbTexture[]			txCrown;
	/// <summary>
	/// Indexed by gmgr.GetMarkIdx(), both when the mark is shown and when only its size is kept.
	/// </summary>
	[SerializeField]	private	bbTexture[]			txMark;
	[SerializeField]	private	bbButton			buttonHome;
	[SerializeField]	private	bbButton			buttonRetry;
	[SerializeField]	private	bbButton			buttonBomb;
	[SerializeField]	private	bbButton			buttonHide;
	[SerializeField]	private	bbButton			buttonRankingP;
	[SerializeField]	private	bbButton			buttonRankingw;
	[SerializeField]	private	bbTexture			txButtonRankingWx;
	[SerializeField]	private	bbNumber			lblScore;
	[SerializeField]	private	bbButton			buttonBack;

		
	/// <summary>
	/// True while the bomb button may be drawn. A press clears it, and FixedUpdate sets it again
	/// after 50 fixed steps.
	/// </summary>
	private bool		isvBomb;
	private int			waitcount;

	// Use this for initialization
	public override void Start () {
	
		base.Start();
	
		gmgr = (GameManager)GameObject.FindGameObjectWithTag("GameManager").GetComponent(typeof(GameManager));
		
		txCrownHighScore.Init();
		lblHighScore.Init();
		lblYourScore.Init();
		lblScoreBig.Init();
		lblMori.Init();
		lblScore.Init();
		lblTweetScore.Init();
		buttonTwitter.Init();
		buttonFacebook.Init();
		buttonLine.Init();
		buttonOfficial.Init();
		txGacha.Init();
		lblGacha.Init();
		buttonGacha.Init();
		
		for (int i = 0; i < (txCrown.Length); i++) {
			txCrown[i].Init();	
		}
		for (int i = 0; i < (txMark.Length); i++) {
			txMark[i].Init();	
		}
		
		buttonHome.Init();
		buttonRetry.Init();
		buttonBomb.Init();
		buttonHide.Init();
		buttonRankingP.Init();
		buttonRankingw.Init();
		txButtonRankingWx.Init();
		lblScore.Init();
		buttonBack.Init();
		
		isvBomb = true;
		waitcount = 0;
		
		cmode = gomode.GameOver;
	}
	
	/// <summary>
	/// Counts fixed steps only while the bomb is unavailable. At Unity's default fixed timestep of
	/// 0.02 s, 50 steps is about one second of cooldown; the counter is reset to 0 so the next
	/// press starts a fresh count.
	/// </summary>
	public override void FixedUpdate () {
		
		if (isvBomb == false) {
			waitcount++;
			if (waitcount == 50) {
				isvBomb   = true;
				waitcount = 0;
			}
		}
		
	}
	
	public override void OnGUI() {
		
		base.OnGUI();
		
		// Lower GUI.depth values are drawn on top of higher ones; the other screens here use the
		// same value.
		GUI.depth = 5;
		
		// Game Over
		if (cmode == gomode.GameOver) {
			GUILayout.BeginArea(new Rect(0, 0, sw, sh), string.Empty, "GrayBack");
			GUILayout.Space(5f);
			
			// Best
			GUILayout.BeginHorizontal();
			ShowHighScore();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.FlexibleSpace();
			
			// Your's 
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical();
			lblYourScore.Show();
			DrawLine(250.0f, 2.0f);
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(20f);
			
			// Score
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			int personalRank = gmgr.GetPersonalRank();
			// Ranks 0 to 2 get a blinking crown. For any other rank a dummy box with the first
			// crown's texture takes its place, so the score column stays in the same spot.
			if (personalRank <= 2) {
				ShowBlink(txCrown[personalRank]);
			}	else {
				ShowDummyBox(txCrown[0].GetTexture());
			}
			GUILayout.Space(10f);
			GUILayout.BeginVertical();
			lblScoreBig.Show(gmgr.GetSettledScore(), 135.0f);
			lblMori.Show();
			GUILayout.EndVertical();
			GUILayout.Space(10f);
			// Hidden marks are replaced by a dummy box of the same texture, keeping the row width
			// fixed.
			if (gmgr.GetIsvMark()) {
				txMark[gmgr.GetMarkIdx()].Show();
			}	else {
				ShowDummyBox(txMark[gmgr.GetMarkIdx()].GetTexture());
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			// Buttons
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if (buttonHome.Show()) {
				Comm.PlaySound("Button");
				gmgr.BackToTitle(tmode.Title1);
			}
			GUILayout.Space(2f);
			if (buttonRetry.Show()) {
				Comm.PlaySound("Button");
				gmgr.StartPrepare();
			}
			GUILayout.Space(5f);
			
			// A press plays the sound, starts GameManager's BombTaltenia coroutine on this
			// behaviour, and clears isvBomb. Until FixedUpdate restores it, a 100×100 dummy box
			// holds the button's space.
			if (isvBomb == true) {
				if (buttonBomb.Show()) {
					Comm.PlaySound("Bomb");
					StartCoroutine(gmgr.BombTaltenia());
					isvBomb = false;
				}	
			}	else {
				ShowDummyBox(100.0f, 100.0f);
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(30f);
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			lblTweetScore.Show();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if (buttonTwitter.Show()) {
				Comm.PlaySound("Button");
				gmgr.CallTwitter();
			}
			if (buttonFacebook.Show()) {
				Comm.PlaySound("Button");
				gmgr.CallFacebook();
			}
			if (buttonLine.Show()) {
				Comm.PlaySound("Button");
				gmgr.CallLine();
			}
			
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(10f);
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if (buttonOfficial.Show()) {
				Comm.PlaySound("Button");
				Application.OpenURL("http://www.official-site.example");
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(10f);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			txGacha.Show();
			GUILayout.Space(10f);
			// Only the gacha count text depends on the language; the count itself comes from
			// GameManager either way.
			if (Manager.lang == "ja") {
				lblGacha.Show("ガチャ+" + gmgr.GetGachaCount() + "回");
			}	else {
				lblGacha.Show(gmgr.GetGachaCount() + " Times");			
			}
			GUILayout.Space(10f);
			if (buttonGacha.Show()) {
				Comm.PlaySound("Button");
				gmgr.StartGacha();
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.FlexibleSpace();
			
			GUILayout.BeginHorizontal();
			// A dummy box the size of buttonHide on the left balances the real buttonHide on the
			// right, so the two ranking buttons sit centred between the flexible spaces.
			ShowDummyBox(buttonHide.GetTexture());
			GUILayout.FlexibleSpace();
			if (buttonRankingP.Show()) {
				Comm.PlaySound("Button");
				gmgr.StartRankingP();
			}
			if (buttonRankingw.Show()) {
				Comm.PlaySound("Button");
				gmgr.ShowAndroidWRanking();
			}
			GUILayout.FlexibleSpace();
			if (buttonHide.Show()) {
				Comm.PlaySound("Button");
				// The change takes effect on the next OnGUI call, which draws GameOver2 instead.
				cmode = gomode.GameOver2;
			}
			GUILayout.EndHorizontal();
			
			
			
			ShowFooter();
			GUILayout.EndArea();
			
		}	else if (cmode == gomode.GameOver2) {
			// Unlike GameOver, this area is opened without the "GrayBack" style.
			GUILayout.BeginArea(new Rect(0, 0, sw, sh));
			GUILayout.Space(5f);
			GUILayout.BeginHorizontal();
			ShowHighScore();
			GUILayout.FlexibleSpace();
			ShowScore();
			GUILayout.EndHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if (buttonBack.Show()) {
				Comm.PlaySound("Button");
				cmode = gomode.GameOver;
			}
			ShowBomb();
			GUILayout.EndHorizontal();
			
			
			ShowFooter();
			GUILayout.EndArea();			
		}
	}
	
	/// <summary>
	/// Shared by both layouts. It draws the crown, the "hdrBEST" header, and high-score entry 0 at
	/// width 100.
	/// </summary>
	private void ShowHighScore() {
		txCrownHighScore.Show();
		GUILayout.BeginVertical();
		GUILayout.Box(string.Empty, "hdrBEST");
		lblHighScore.Show(gmgr.GetHighScore(0), 100.0f);
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Shows gmgr.GetScore(), whereas the GameOver layout's large number shows
	/// gmgr.GetSettledScore().
	/// </summary>
	public override void ShowScore() {
		GUILayout.BeginVertical();
		GUILayout.Box(string.Empty, "hdrSCORE");
		lblScore.Show(gmgr.GetScore(), 100.0f);
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Repeats the bomb logic of the GameOver layout and uses the same isvBomb flag, so a press in
	/// either layout starts one shared cooldown.
	/// </summary>
	private void ShowBomb() {
		if (isvBomb == true) {
			if (buttonBomb.Show()) {
				Comm.PlaySound("Bomb");
				StartCoroutine(gmgr.BombTaltenia());
				isvBomb = false;
			}	
		}	else {
			ShowDummyBox(100.0f, 100.0f);
		}
	}
	
}
