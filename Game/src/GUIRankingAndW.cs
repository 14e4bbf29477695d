/*
 * Shows the online ranking for the current stage. Start launches the GetRanking coroutine, which
 * shows the loading indicator, looks up scores through a temporary AndroidRanking component, and
 * then sets isGotData. Until isGotData is set, OnGUI draws only the gray background and footer.
 * After that it shows the player's rank, the locally stored best score, and the top twenty in two
 * columns, or a message when no answer was returned or it has fewer than twenty scores. The back
 * button returns to the game-over screen.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class GUIRankingAndW : GUIComm {
	
	private GameManager						gmgr;
	[SerializeField]	private	bbLabel					lblTitle;
	[SerializeField]	private	bbLabel					lblMode;
	[SerializeField]	private	bbLabel					lblNo;
	[SerializeField]	private	bbLabel					lblScoreBig;
	[SerializeField]	private	bbLabel					lblScore;
	[SerializeField]	private bbTexture[]			txCrown;
	[SerializeField]	private bbTexture[]			txMark;
	[SerializeField]	private	bbLabel					lblYourRank1;
	[SerializeField]	private	bbLabel					lblYourRank2;
	[SerializeField]	private	bbLabel					lblYourBest1;
	[SerializeField]	private	bbLabel					lblYourBest2;
	[SerializeField]	private	bbLabel					lblTop;
	[SerializeField]	private bbButton				buttonBack;


	/// <summary>
	/// Holds GetScore's result. It stays null if the stage ID was -1 or GetScore returned null, and
	/// OnGUI then shows the "can't get ranking" text.
	/// </summary>
	private QuasaTo.ComLib.AnswerRanking				ans;
	/// <summary>
	/// Set only after a lookup with a valid stage ID; nothing ever clears it again.
	/// </summary>
	private bool													isGotData;	
	

	// Use this for initialization
	public override void Start () {
		
		base.Start();
		
		isGotData = false;
		
		gmgr = (GameManager)GameObject.FindGameObjectWithTag("GameManager").GetComponent(typeof(GameManager));
	
		lblTitle.Init();
		lblMode.Init();
		lblNo.Init();
		lblScoreBig.Init();
		lblScore.Init();
		lblTop.Init();
		lblYourRank1.Init();
		lblYourRank2.Init();
		lblYourBest1.Init();
		lblYourBest2.Init();
		for (int i = 0; i < (txCrown.Length); i++) {
			txCrown[i].Init();
		}
		for (int i = 0; i < (txMark.Length); i++) {
			txMark[i].Init();	
		}
		buttonBack.Init();
	
		StartCoroutine(GetRanking());
	}
	
	public override IEnumerator GetRanking() {
		mgr.ShowNowLoading();
		// Yields 0.1 s so frames can pass between ShowNowLoading and the lookup.
		yield return new WaitForSeconds(0.1f);
		// A new GameObject is made on every call and destroyed once the lookup has returned.
		GameObject rnkObj = new GameObject("_AndroidRanking");
		rnkObj.AddComponent(typeof(AndroidRanking));
		int stageID= ((AndroidRanking)rnkObj.GetComponent(typeof(AndroidRanking))).ConvertStageTagToInt(gmgr.GetStageTag());
		// A stage ID of -1 skips the lookup, so isGotData stays false and OnGUI keeps drawing the
		// empty background.
		if (stageID != -1) {
			ans= ((AndroidRanking)rnkObj.GetComponent(typeof(AndroidRanking))).GetScore(stageID, 1, 20);
			isGotData = true;
		}
		// The temporary object is destroyed and the indicator hidden whether or not the lookup
		// ran.
		Destroy(rnkObj);
		mgr.HideNowLoading();
	}
	
	public override void OnGUI () {
		
		base.OnGUI();
		
		GUI.depth = 5;
		
		if (isGotData == true) {
		
			GUILayout.BeginArea(new Rect(0, 0, sw, sh), string.Empty, "GrayBack");
			
			GUILayout.BeginHorizontal();
			if (buttonBack.Show()) {
				Comm.PlaySound("Button");
				gmgr.StartGameOver();
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(20f);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			lblTitle.Show();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();		
			DrawLine(350f, 2f);
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(30f);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			lblYourRank1.Show();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.Space(10f);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			// The "No." text goes before the rank in English, while the Japanese suffix goes after
			// it; the two checks surround the number to keep that order.
			if (Manager.lang != "ja") {
				lblNo.Show("No.");
			}
			if (ans != null) {
				lblYourRank2.Show(ans.Rank + string.Empty);
			}
			if (Manager.lang == "ja") {
				lblNo.Show("位");
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(30f);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			lblYourBest1.Show();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.Space(10f);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			// The player's best here comes from local high-score entry 0, not from the ranking
			// answer.
			lblYourBest2.Show(gmgr.GetHighScore(0) + string.Empty, 100.0f);
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(50f);
			lblTop.Show();
			GUILayout.Space(20f);
			if (ans != null) {
			
				// Needs 20 entries, because indices 0 to 19 are read. With fewer it shows the
				// "preparing" message instead.
				if (ans.Scores.Length >= 20) {
					// Each row pairs entry i with entry i + 10. For example, row 0 shows No.1 and
					// No.11, and row 9 shows No.10 and No.20.
					for (int i = 0; i < 10; i++) {
					GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
						lblNo.Show("No." + (i + 1), 80.0f);
						lblScore.Show(ans.Scores[i] + string.Empty, 70.0f);
						
						GUILayout.Space(50f);
						lblNo.Show("No." + (i + 1 + 10), 80.0f);
						lblScore.Show(ans.Scores[i + 10] + string.Empty, 70.0f);
					GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					GUILayout.Space(10f);
					}
				}	else {
					GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
					if (Manager.lang == "ja") {
						lblNo.Show("ランキング準備中です。");
					}	else {
						lblNo.Show("Sorry, Prepareing for ranking...");
					}
					GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
				}
			}	else {
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				if (Manager.lang == "ja") {
					lblNo.Show("ランキングが取得できません。");
				}	else {
					lblNo.Show("Sorry, Can't get ranking...");
				}
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
			}
			
			GUILayout.FlexibleSpace();
			ShowFooter();
			GUILayout.EndArea();
			
		}	else {
			
			GUILayout.BeginArea(new Rect(0, 0, sw, sh), string.Empty, "GrayBack");
			GUILayout.FlexibleSpace();
			ShowFooter();
			GUILayout.EndArea();
			
		}
		
	}
	
}
