/*
 * Runs the title scenes. StartTitleManager loads one StageDataTitle prefab per stage listed on the
 * shared mgr, starts the title music and opens one of the two title screens. Each Start* method
 * records the mode in the static cmode and swaps the visible GUI by name. Each coroutine stops the
 * music, shows a loading overlay, waits briefly, then hands off to mgr. The three share calls all
 * send the same URL-escaped app title.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class TitleManager : ManagerComm {
	
	[System.NonSerialized]
	public static new tmode cmode = tmode.Title1;
	
	public  StageDataTitle[]  stgs;
	
	[SerializeField]
	private  bbTexture  textureTitle;

	
	public virtual bbTexture GetTextureTitle() {
		return this.textureTitle;
	}
	
	public virtual void  Update() {
		if (Input.GetKeyUp("escape") && cmode == tmode.Title1)
			Application.Quit();
	}
	
	public override void  StartTitleManager(tmode startGUI) {
		base.StartManager();
		var stgData = new UnityScript.Lang.Array();
		for (var i = 0; i < this.mgr.stgs.Length; i++) {
			// A stage whose prefab is missing makes Resources.Load return null, and the
			// GetComponent call on the next line then throws.
			GameObject prefab = (GameObject)Resources.Load("prefab/Title/StageData/" + this.mgr.stgs[i].stageTag);
			((StageDataTitle)prefab.GetComponent(typeof( StageDataTitle))).Init();
			stgData.Add((StageDataTitle)prefab.GetComponent(typeof( StageDataTitle)));
		}
		// The array keeps mgr.stgs order, so GUITitle2's button index maps straight to StartGame's
		// stage_index.
		this.stgs = (StageDataTitle[])stgData.ToBuiltin(typeof(StageDataTitle));
		Comm.PlaySound("BGMTitle");
		this.textureTitle.Init();
		// Any mode other than Title2 opens the first title screen.
		if (startGUI == tmode.Title2)
			this.StartTitle2();
		else
			this.StartTitle1();
	}
	
	public override void  StartTitle1() {
		cmode = tmode.Title1;
		this.HideGUI();
		this.ShowGUI("GUITitle1");
	}
	
	public override void  StartTitle2() {
		cmode = tmode.Title2;
		this.HideGUI();
		this.ShowGUI("GUITitle2");
	}
	
	public override void  StartInfo() {
		cmode = tmode.Info;
		this.HideGUI();
		this.ShowGUI("GUIInfo");
	}
	
	public override void  StartConfig() {
		cmode = tmode.Config;
		this.HideGUI();
		this.ShowGUI("GUIConfig");
	}
	
	public override void  StartHowTo() {
		cmode = tmode.HowTo;
		this.HideGUI();
		this.ShowGUI("GUIHowTo");
	}
	
	public override IEnumerator StartGame(int stage_index) {
		Comm.StopSound("BGMTitle");
		this.mgr.ShowNowLoading();
		// The short yield gives the loading overlay a chance to draw before the manager switch
		// begins.
		yield return new WaitForSeconds(0.1f);
		this.mgr.StartGameManager(stage_index);
		this.mgr.HideNowLoading();
	}
	
	public new IEnumerator StartGacha() {
		Comm.StopSound("BGMTitle");
		this.mgr.ShowNowLoading();
		yield return new WaitForSeconds(0.1f);
		this.mgr.StartGachaManagerFromTitle();
		this.mgr.HideNowLoading();
	}
	
	public override IEnumerator StartTalteniaList() {
		Comm.StopSound("BGMTitle");
		this.mgr.ShowNowLoading();
		yield return new WaitForSeconds(0.1f);
		this.mgr.StartTalteniaListManager();
		this.mgr.HideNowLoading();
	}
	
	public override void  CallTwitter() {
		var s = string.Empty;
		s = this.GetSnsString();
		Comm.CallTwitter(s);
	}
	
	public override void  CallFacebook() {
		var s = string.Empty;
		s = this.GetSnsString();
		Comm.CallFacebook(s);
	}
	
	public override void  CallLine() {
		var s = string.Empty;
		s = this.GetSnsString();
		Comm.CallLine(s);
	}
	
	private string GetSnsString() {
		var mesTitle = string.Empty;
		mesTitle = " APP MORE!PIYOMORI ";
		if (Manager.lang == "ja")
			mesTitle = "アプリ【もっと!ぴよ盛り】";
		// The text is URL-escaped so the share calls can embed it in a link.
		return WWW.EscapeURL(mesTitle);
	}
}
