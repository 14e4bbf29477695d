/*
 * Draws the player's local high-score list, one row per index up to Manager.highScoreRecordMax,
 * with a back button that returns to the game-over screen. Start finds the GameManager and
 * initialises the widgets. OnGUI reads each score from gmgr.GetHighScore(i) on every draw.
 */
using UnityEngine;

[System.Serializable]
public class GUIRankingP : GUIComm {
	
	private GameManager						gmgr;

	[SerializeField]	private	bbLabel					lblTitle;
	[SerializeField]	private	bbLabel					lblMode;
	[SerializeField]	private	bbLabel					lblNo;
	[SerializeField]	private	bbLabel					lblScoreBig;
	[SerializeField]	private	bbLabel					lblScore;
	[SerializeField]	private bbTexture[]			txCrown;
	[SerializeField]	private bbTexture[]			txMark;
	[SerializeField]	private	bbButton				buttonBack;
	


	// Use this for initialization
	public override void Start () {
		
		base.Start();
		
		gmgr = (GameManager)GameObject.FindGameObjectWithTag("GameManager").GetComponent(typeof(GameManager));
	
		lblTitle.Init();
		lblMode.Init();
		lblNo.Init();
		lblScoreBig.Init();
		lblScore.Init();
		for (int i = 0; i < (txCrown.Length); i++) {
			txCrown[i].Init();	
		}
		for (int i = 0; i < (txMark.Length); i++) {
			txMark[i].Init();	
		}
		buttonBack.Init();

	}
	
	
	
	public override void OnGUI () {
		
		base.OnGUI();
		
		GUI.depth = 5;
	
		GUILayout.BeginArea(new Rect(0, 0, sw, sh), string.Empty, "GrayBack");
		GUILayout.BeginHorizontal();
		if (buttonBack.Show()) {
			Comm.PlaySound("Button");
			gmgr.StartGameOver();
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.Space(50f);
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
		GUILayout.Space(5f);
		
		GUILayout.Space(10f);
		for (int i = 0; i < Manager.highScoreRecordMax; i++) {
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			// The first three rows show a crown, a large score and the mark that gmgr.GetMarkIdx
			// picks for that score, so txCrown needs at least three entries. Later rows show a
			// numbered label and a smaller score, such as "No.4" for i = 3.
			if (i <= 2) {
				txCrown[i].Show();
				GUILayout.Space(10f);
				lblScoreBig.Show(gmgr.GetHighScore(i) + string.Empty, 100.0f);
				GUILayout.Space(10f);
				txMark[gmgr.GetMarkIdx(gmgr.GetHighScore(i))].Show();
			}	else {
				lblNo.Show("No." + (i + 1), 80.0f);
				lblScore.Show(gmgr.GetHighScore(i) + string.Empty, 50.0f);
			}
			
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			// A wider 20-pixel gap after the third row separates the crowned entries from the
			// rest.
			if (i == 2) {
				GUILayout.Space(20f);
			} else {
				GUILayout.Space(10f);	
			}
		}
		GUILayout.FlexibleSpace();
		ShowFooter();
		GUILayout.EndArea();

	}
	
}
