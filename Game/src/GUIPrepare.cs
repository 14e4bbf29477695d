/*
 * Draws the screen shown before a game starts. It has a back button that returns to the title in
 * Title2 mode, a blinking prompt texture, a large invisible button that starts the game, an arrow,
 * and a swipe hint in Japanese or English depending on Manager.lang. Start must run first, because
 * it finds the GameManager through its tag and initialises the four widgets that OnGUI draws.
 */
using UnityEngine;

[System.Serializable]
public class GUIPrepare : GUIComm {
	
	private GameManager		gmgr;
	public bbButton			buttonBack;
	public bbTexture		txTapToOpen;
	public bbTexture		txArrow;
	public bbLabel			labelArrow;


	// Use this for initialization
	public override void Start () {
	
		base.Start();
	
		gmgr = (GameManager)GameObject.FindGameObjectWithTag("GameManager").GetComponent(typeof(GameManager));
		
		buttonBack.Init();
		txTapToOpen.Init();
		txArrow.Init();
		labelArrow.Init();

	}
	
	public override void OnGUI() {
		
		base.OnGUI();
		
		GUI.depth = 5;
		
		GUILayout.BeginArea(new Rect(0, 0, sw, sh));
		
		GUILayout.BeginHorizontal();
		if (buttonBack.Show()) {
			Comm.PlaySound("Button");
			gmgr.BackToTitle(tmode.Title2);
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
	
		GUILayout.FlexibleSpace();
		
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		ShowBlink(txTapToOpen);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// An empty-labelled 500×400 button acts as the tap area; pressing anywhere inside it calls
		// gmgr.StartGame().
		if (GUILayout.Button(string.Empty, GUILayout.Width(500), GUILayout.Height(400))) {
			gmgr.StartGame();
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		txArrow.Show();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.Space(20f);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (Manager.lang == "ja") {
			ShowKirimayuMessage("テーブルを左右にスワイプすると回せるぴよ\n上下にスワイプすると視点を上下できるぴよ");
		}	else {
			ShowKirimayuMessage("Swipe LR to rotate table.\nSwipe UD to up down.");
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		ShowFooter();
		GUILayout.EndArea();
	}
	
}
