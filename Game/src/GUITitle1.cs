/*
 * Runs the first title screen: share buttons, the title image, a large invisible tap area, and a
 * row of info, how-to and config buttons. Tapping the area starts OpenDoor, which animates the
 * door and, after two seconds, asks TitleManager for the second title screen. OpenDoor sets
 * isOpenDoor first, which switches OnGUI to drawing only the title while the door moves. Update
 * and OnGUI use the same sine test to blink the tap hint and the new-info button.
 */
using UnityEngine;
using System.Collections;
using iPhone = UnityEngine.iOS.Device;

[System.Serializable]
public class GUITitle1 : GUIComm {
	TitleManager tmgr;
	[SerializeField] bbButton buttonInfo;
	[SerializeField] bbButton buttonInfoNew;
	[SerializeField] bbButton buttonFacebook;
	[SerializeField] bbButton buttonTwitter;
	[SerializeField] bbButton buttonLine;
	[SerializeField] bbButton buttonMail;
	[SerializeField] bbTexture txTapToStart;
	[SerializeField] bbButton buttonSelGroupL;
	[SerializeField] bbButton buttonSelGroupR;
	[SerializeField] bbButton buttonConfig;
	[SerializeField] bbButton buttonHowto;
	
	bool isOpenDoor;
	[SerializeField] GameObject objDoor;
	float hheight;
	float hspace;
	[SerializeField] GameObject tapToOpen;
	bool isvTapToOpen;
	
	public override void Start () {
		base.Start();
		tmgr = (TitleManager) GameObject.FindGameObjectWithTag("TitleManager").GetComponent(typeof(TitleManager));
		isOpenDoor = false;
		isvTapToOpen = true;
		hheight = 80;
		hspace = 50;
		buttonInfo.Init();
		buttonInfoNew.Init();
		buttonFacebook.Init();
		buttonTwitter.Init();
		buttonLine.Init();
		buttonMail.Init();
		txTapToStart.Init();
		buttonSelGroupL.Init();
		buttonSelGroupR.Init();
		buttonConfig.Init();
		buttonHowto.Init();
		Init();
	}
	
	public override void Update () {
		if (isvTapToOpen){
			// Sin(Time.time * 6) is positive for half of each cycle of about 1.05 seconds (2π/6).
			// The hint therefore shows and hides at that rate until a tap clears isvTapToOpen.
			if (Mathf.Sin(Time.time * 6) > 0){
				tapToOpen.SetActive(true);
			}else{
				tapToOpen.SetActive(false);
			}
		}
	}
	
	void Init () {
	}
	
	public override void OnGUI () {
		base.OnGUI();
		GUI.depth = 5;
		
		GUILayout.BeginArea(new Rect(0, 0, sw, sh));
		if (!isOpenDoor){
			GUILayout.BeginHorizontal(GUILayout.Height(hheight));
			GUILayout.FlexibleSpace();
			if (buttonFacebook.Show(80,80)){Comm.PlaySound("Button");tmgr.CallFacebook();}
			if (buttonTwitter.Show(80,80)){Comm.PlaySound("Button");tmgr.CallTwitter();}
			if (buttonLine.Show(80,80)){Comm.PlaySound("Button");tmgr.CallLine();}
			GUILayout.EndHorizontal();
			GUILayout.Space(hspace);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			tmgr.GetTextureTitle().Show();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.Space(40);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			// A 400 by 350 button with empty text serves as the tap target. StartCoroutine runs
			// OpenDoor up to its first yield right away, so isOpenDoor is already true on the next
			// pass and the button is not drawn again.
			if (GUILayout.Button(string.Empty, GUILayout.Width(400), GUILayout.Height(350))){
				isvTapToOpen = false;
				tapToOpen.SetActive(false);
				StartCoroutine(OpenDoor());
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			// When new news is flagged, the info slot alternates between buttonInfoNew and
			// buttonInfo with the same timing as the tap hint. Both buttons open the info screen.
			if (Manager.isvInfoButtonNew){
				if (Mathf.Sin(Time.time * 6) > 0){
					if (buttonInfoNew.Show()){Comm.PlaySound("Button");tmgr.StartInfo();}
				}else{
					if (buttonInfo.Show()){Comm.PlaySound("Button");tmgr.StartInfo();}
				}
			}else{
				if (buttonInfo.Show()){Comm.PlaySound("Button");tmgr.StartInfo();}
			}
			GUILayout.Space(10);
			if (buttonHowto.Show()){Comm.PlaySound("Button");tmgr.StartHowTo();}
			GUILayout.Space(10);
			if (buttonConfig.Show()){Comm.PlaySound("Button");tmgr.StartConfig();}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
		}else{
			// This space equals the hidden share row plus the gap (80 + 50 = 130), so the title
			// stays at the same height after the door opens.
			GUILayout.Space(hheight + hspace);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			tmgr.GetTextureTitle().Show();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.FlexibleSpace();
		}
		ShowFooter();
		GUILayout.EndArea();
	}

	public override IEnumerator OpenDoor()
	{
		isOpenDoor = true;
		Comm.PlaySound("Door");
		// The door moves to x 0.49 over one second after a 0.25 second delay. The two-second wait
		// below lets the move finish before the screen changes.
		iTween.MoveTo(objDoor, iTween.Hash("x", 0.49f, "time", 1.0f,"delay",0.25f,"EaseType", iTween.EaseType.linear));
		yield return new WaitForSeconds(2);
		tmgr.StartTitle2();
	}
}
