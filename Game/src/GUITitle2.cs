/*
 * Draws the stage-select title screen on each OnGUI pass. It lays out a tiled background, a top
 * bar with a back button and menu banner, the stage buttons two to a row, then the capsule-toy and
 * chick-book buttons with captions, and the footer. Start finds the TitleManager by tag and
 * initializes every widget. OnGUI then reads the manager's stgs array and passes each click to the
 * manager, running the manager's loading coroutines through StartCoroutine on this component.
 * Every click plays the "Button" sound before control moves on.
 */
using UnityEngine;
[System.Serializable]
public class GUITitle2 : GUIComm {
	
	private  TitleManager  tmgr;
	
	public  bbTexture  txMenu;
	
	public  Texture2D  txBackTitle2;
	
	public  bbButton  buttonBack;
	
	public  bbLabel  lblDifficulty;
	
	public  Texture2D  txDifficultyChick;
	
	public  bbButton  buttonGacha;
	
	public  bbLabel  lblGacha;
	
	public  bbButton  buttonTalteniaNote;
	
	
	public virtual void  Start() {
		base.Start();
		// The scene needs an object tagged "TitleManager". Without one the lookup returns null and
		// the GetComponent call on it throws.
		this.tmgr = ( (TitleManager)GameObject.FindGameObjectWithTag("TitleManager").GetComponent(typeof( TitleManager)) );
		this.txMenu.Init();
		this.buttonBack.Init();
		this.lblDifficulty.Init();
		this.buttonGacha.Init();
		this.lblGacha.Init();
		this.buttonTalteniaNote.Init();
		this.Init();
	}
	
	private void  Init() {
	}
	
	public virtual void  OnGUI() {
		int i = 0;
		base.OnGUI();
		// In Unity a lower GUI.depth draws on top, so GUI components with a depth below 5 are
		// drawn over this screen.
		GUI.depth = 5;
		this.DrawTiled(new Rect(0, 0, sw, sh), this.txBackTitle2);
		GUILayout.BeginArea(new Rect(0, 0, sw, sh));
		GUILayout.BeginHorizontal();
		if (this.buttonBack.Show()) {
			Comm.PlaySound("Button");
			this.tmgr.StartTitle1();
		}
		GUILayout.FlexibleSpace();
		this.txMenu.Show();
		GUILayout.FlexibleSpace();
		// The back button's texture is handed to ShowDummyBox to fill the right end of the row, so
		// the two flexible spaces around the banner can balance.
		this.ShowDummyBox(buttonBack.GetTexture());
		GUILayout.EndHorizontal();
		GUILayout.Space(20);
		GUILayout.BeginVertical();
		GUILayout.Space(5);
		// With 5 stages, 5 / 2f = 2.5 rounds up to 3 rows. With 14 stages the result is exactly 7.
		int num = UnityEngine.Mathf.CeilToInt(this.tmgr.stgs.Length / 2f); //ステージ数を2で割った数（行に表示するボタンは2個のため）
		for (i = 0; i < num; i++) {
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if (this.tmgr.stgs[i * 2].buttonMenu.Show()) {
				Comm.PlaySound("Button");
				StartCoroutine(this.tmgr.StartGame(i * 2));
			}
			GUILayout.Space(30);
			// The right-hand button exists only when index i*2+1 is within the array. With 5
			// stages, row i=2 tests 6 <= 5, which fails, so a 200-wide empty box holds the left
			// button's position instead.
			if (((i * 2) + 2) <= this.tmgr.stgs.Length) {
				if (this.tmgr.stgs[(i * 2) + 1].buttonMenu.Show()) {
					Comm.PlaySound("Button");
					StartCoroutine(this.tmgr.StartGame((i * 2) + 1));
				}
			} else
				GUILayout.Box(string.Empty, GUILayout.Width(200));
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
		}
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (this.buttonGacha.Show(100, 100)) {
			Comm.PlaySound("Button");
			StartCoroutine(this.tmgr.StartGacha());
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// The caption shows the running total from Manager.gachaTotalCount. Any language other
		// than "ja" gets the English text.
		if (Manager.lang == "ja")
			this.lblGacha.Show("ガチャ" + Manager.gachaTotalCount + "回");
		else
			this.lblGacha.Show("Capusle toy " + Manager.gachaTotalCount + "Times");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (this.buttonTalteniaNote.Show(100, 100)) {
			Comm.PlaySound("Button");
			StartCoroutine(this.tmgr.StartTalteniaList());
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// The chick-book caption reuses the lblGacha label widget and draws it a second time in
		// the same pass.
		if (Manager.lang == "ja")
			this.lblGacha.Show("ひよこ台帳");
		else
			this.lblGacha.Show("The book of chicks");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
		GUILayout.Space(10);
		this.ShowFooter();
		GUILayout.EndArea();
	}
}
