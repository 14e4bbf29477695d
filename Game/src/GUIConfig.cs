/*
 * Draws the settings screen: a centered blackboard panel with a title row, a volume slider and two
 * two-choice toolbars, plus a full-screen overlay that holds the Back button and the footer. Each
 * OnGUI pass reads the current Manager fields and writes the user's choice straight back, so a
 * setting takes effect at once. Settings.Save persists these settings only when Back is pressed,
 * just before TitleManager returns to the first title screen.
 */
using UnityEngine;
using iPhone = UnityEngine.iOS.Device;

[System.Serializable]
public class GUIConfig : GUIComm {
	TitleManager tmgr;
	[SerializeField] bbButton buttonBack;
	[SerializeField] bbLabel lblTitle;
	[SerializeField] bbLabel lblSubTitleVolume;
	[SerializeField] bbLabel lblSubTitleNextTaltenia;
	[SerializeField] bbLabel lblSubTitleGameMode;
	[SerializeField] bbLabel lblSubTitleTalteniaQuality;
	[SerializeField] bbLabel lblSubBackModel;
	[SerializeField] Texture2D txTitleL;
	[SerializeField] Texture2D txTitleR;
	
	public override void Start () {
		base.Start();
		// Start needs a scene object tagged TitleManager that carries a TitleManager component,
		// because the Back handler calls into it.
		tmgr = (TitleManager) GameObject.FindGameObjectWithTag("TitleManager").GetComponent(typeof(TitleManager));
		buttonBack.Init();
		lblTitle.Init();
		lblSubTitleVolume.Init();
		lblSubTitleNextTaltenia.Init();
		lblSubTitleGameMode.Init();
		lblSubTitleTalteniaQuality.Init();
		lblSubBackModel.Init();
	}
	
	public override void OnGUI () {
		base.OnGUI();
		GUI.depth = 5;
		// A left edge of (sw - bbw)/2 centers the panel horizontally: with sw 1024 and bbw 800,
		// the panel starts at 112.
		GUILayout.BeginArea(new Rect((sw - bbw)/2, bbtop, bbw, bbh), string.Empty, "BlackBoard");
		GUILayout.Space(50);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Box(txTitleL);
		GUILayout.Space(10);
		lblTitle.Show();
		GUILayout.Space(10);
		GUILayout.Box(txTitleR);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.Space(50);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		lblSubTitleVolume.Show();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.Space(20);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		Manager.volume = GUILayout.HorizontalSlider(Manager.volume, 0.0f, 1.0f, GUILayout.Width(420), GUILayout.Height(60));
		// Copying the slider value to the listener on every pass makes the new volume audible
		// while the user drags, before anything is saved.
		AudioListener.volume = Manager.volume;
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.Space(30);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		lblSubTitleNextTaltenia.Show();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// Toolbar returns the picked index, so nextTalteniaPosition is 0 for Left and 1 for Right.
		Manager.nextTalteniaPosition = GUILayout.Toolbar(Manager.nextTalteniaPosition, new string[]{"Left", "Right"}, "Toolbar", GUILayout.Width(300), GUILayout.Height(60));
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.Space(30);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		lblSubBackModel.Show();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// This toolbar uses the same index convention, so 0 stores No and 1 stores Yes.
		Manager.isvBackModel = GUILayout.Toolbar(Manager.isvBackModel, new string[]{"No","Yes"}, "Toolbar", GUILayout.Width(300), GUILayout.Height(60));
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		// This second area spans the whole screen and is laid out after the panel, so Back sits at
		// the top-left and the flexible space pushes the footer to the bottom.
		GUILayout.BeginArea(new Rect(0, 0, sw, sh));
		GUILayout.BeginHorizontal();
		if (buttonBack.Show()){Comm.PlaySound("Button");Settings.Save();tmgr.StartTitle1();}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		ShowFooter();
		GUILayout.EndArea();
	}
}
