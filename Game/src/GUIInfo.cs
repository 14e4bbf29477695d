/*
 * Shows the news screen. In Japanese it lists the entries loaded by TalteniaNewsRSSLoder as
 * buttons that open each entry's link, or shows an error label if loading did not succeed. In any
 * other language it shows two fixed link buttons instead. Opening the screen in Japanese also
 * clears the new-news flag and stores the first entry's date through Settings.
 */
using UnityEngine;
using iPhone = UnityEngine.iOS.Device;

[System.Serializable]
public class GUIInfo : GUIComm {
	TitleManager tmgr;
	[SerializeField] bbButton buttonBack;
	[SerializeField] bbLabel lblTitle;
	[SerializeField] bbLabel lblError;
	[SerializeField] bbTexture txFukidashi;
	[SerializeField] Texture2D txTitleL;
	[SerializeField] Texture2D txTitleR;
	[SerializeField] Texture2D txLogo;

	public override void Start () {
		base.Start();
		tmgr = (TitleManager) GameObject.FindGameObjectWithTag("TitleManager").GetComponent(typeof(TitleManager));
		buttonBack.Init();
		lblTitle.Init();
		lblError.Init();
		txFukidashi.Init();
		if (Manager.lang == "ja"){
			// Clearing this flag stops GUITitle1 from alternating between its normal and new info
			// buttons.
			Manager.isvInfoButtonNew = false;
			if (TalteniaNewsRSSLoder.isLoadRSS)
				Settings.SaveLatestNewsRSSDateTime(TalteniaNewsRSSLoder.news[0].newsDateTime);
		}
	}
	
	public override void OnGUI () {
		base.OnGUI();
		GUI.depth = 5;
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
		
		if (Manager.lang == "ja"){
			GUILayout.Space(30);
			// isLoadRSS chooses between the list and lblError. If news is null while isLoadRSS is
			// set, the list is skipped without showing the error.
			if (TalteniaNewsRSSLoder.isLoadRSS){
				if (TalteniaNewsRSSLoder.news != null){
					for(int i=0; i<TalteniaNewsRSSLoder.news.Length; i++){
						GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						// Each entry is a single button showing its date between stars above its
						// title. Tapping it passes the entry's newsURL to Application.OpenURL.
						if (GUILayout.Button("★"+TalteniaNewsRSSLoder.news[i].newsDate+"★\n"+TalteniaNewsRSSLoder.news[i].newsTitle, "GUIInfoLabelNews"))
							Application.OpenURL(TalteniaNewsRSSLoder.news[i].newsURL);
						GUILayout.FlexibleSpace();
						GUILayout.EndHorizontal();
						GUILayout.Space(10);
						if (i == 5) break;//6件
					}
				}
			}else{
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				lblError.Show();
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
			}
		}else{
			GUILayout.Space(30);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if (GUILayout.Button("Tap To Go!!\n★PIYOMORI Official Page★", "GUIInfoLabelNews"))
				Application.OpenURL("http://www.game-site.example/");
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.Space(30);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if (GUILayout.Button("Tap To Go!!\n★Facebook Page★", "GUIInfoLabelNews"))
				Application.OpenURL("http://www.facebook.com/gamepage.example");
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
		}
		
		
		
		GUILayout.EndArea();
		
		
		// In this overlay area, Back and the logo share the top row, the flexible space pushes the
		// caption toward the bottom, and the footer follows it.
		GUILayout.BeginArea(new Rect(0, 0, sw, sh));
		GUILayout.BeginHorizontal();
		if (buttonBack.Show()){Comm.PlaySound("Button");tmgr.StartTitle1();}
		GUILayout.FlexibleSpace();
		GUILayout.Box(txLogo);
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// The caption follows Manager.lang in the same way as the panel above.
		if (Manager.lang == "ja")
			ShowKirimayuMessage("タイトルをタッチして\n公式サイトで記事をチェックぴよ！");
		else
			ShowKirimayuMessage("Please Check\nOfficial Site!!");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		ShowFooter();
		GUILayout.EndArea();
	}
}
