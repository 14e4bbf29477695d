/*
 * Shows a paged tutorial: one image from txHowTo at a time, left and right arrows that step
 * between pages, and a caption for the current page and language. The page index idx is the only
 * state shared between OnGUI, which draws the page and moves idx, and GetMessage, which maps idx
 * to text. Back returns to the first title screen without saving anything.
 */
using UnityEngine;
using iPhone = UnityEngine.iOS.Device;

[System.Serializable]
public class GUIHowTo : GUIComm {
	TitleManager tmgr;
	[SerializeField] bbButton buttonBack;
	[SerializeField] bbLabel lblTitle;
	[SerializeField] Texture2D txTitleL;
	[SerializeField] Texture2D txTitleR;
	[SerializeField] bbButton buttonL;
	[SerializeField] bbButton buttonR;
	
	int idx;
	[SerializeField] bbTexture [] txHowTo;
	float [] hw;
	float [] hh;

	public override void Start () {
		base.Start();
		tmgr = (TitleManager) GameObject.FindGameObjectWithTag("TitleManager").GetComponent(typeof(TitleManager));
		buttonBack.Init();
		lblTitle.Init();
		buttonL.Init();
		buttonR.Init();
		// Widths and heights are cached once here so OnGUI can draw each page at 80% of its size.
		// For example, a 600 by 400 image is shown at 480 by 320.
		hw = new float [txHowTo.Length];
		hh = new float [txHowTo.Length];
		for (int i = 0; i < txHowTo.Length; i++){
			txHowTo[i].Init();
			hw[i] = txHowTo[i].GetWidth();
			hh[i] = txHowTo[i].GetHeight();
		}
		idx = 0;
	}
	
	public override void OnGUI () {
		base.OnGUI();
		GUI.depth = 5;
		GUILayout.BeginArea(new Rect(0, 0, sw, sh));
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Box(txTitleL);
		GUILayout.Space(10);
		lblTitle.Show();
		GUILayout.Space(10);
		GUILayout.Box(txTitleR);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		txHowTo[idx].Show(hw[idx]*0.8f,hh[idx]*0.8f);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.EndArea();
		
		GUILayout.BeginArea(new Rect(0, 0, sw, sh));
		GUILayout.BeginHorizontal();
		if (buttonBack.Show()){Comm.PlaySound("Button");tmgr.StartTitle1();}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.Space(10);
		// On the first page the left arrow is replaced by a non-clickable box with the same
		// texture, so idx can never drop below 0. The right arrow below does the same on the last
		// page, which keeps idx within txHowTo.
		if (idx != 0){
			if (buttonL.Show()){Comm.PlaySound("Button");idx--;}
		}else{
			ShowDummyBox(buttonL.GetTexture());
		}
		GUILayout.FlexibleSpace();
		if (idx != (txHowTo.Length - 1)){
			if (buttonR.Show()){Comm.PlaySound("Button");idx++;}
		}else{
			ShowDummyBox(buttonR.GetTexture());
		}
		GUILayout.Space(10);
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// The caption changes together with idx, because GetMessage is called again on every pass.
		ShowKirimayuMessage(GetMessage());
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		ShowFooter();
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// Picks a caption by idx, in Japanese when Manager.lang is "ja" and in English otherwise.
	/// Pages past index 3 get an empty string, so any added images need matching cases in both
	/// switches.
	/// </summary>
	public override string GetMessage(){
		string message = null;
		if (Manager.lang == "ja"){
			switch(idx){
				case 0:message = "ぴよ盛りは丼にひよこを\n沢山盛るゲームだぴよ！";break;
				case 1:message = "オレンジのひよこが\n沢山盛るためのポイントだぴよ！";break;
				case 2:message = "右下のボタンでギブアップも\nできちゃうぴよ！";break;
				case 3:message = "新しく仲間入りしたひよこたちだぴよ！";break;
				default:message = string.Empty;break;
			}
		}else{
			switch(idx){
				case 0:message = "PIYOMORI is a puzzle game\nto stack chicks on a BOWL.";break;
				case 1:message = "A orange chick is important\nchick to stack chicks many more.";break;
				case 2:message = "By pressing the button at the \nbottom right,you can give up.";break;
				case 3:message = "They are chicks newly joined.";break;
				default:message = string.Empty;break;
			}
		}
		return message;
	}
}
