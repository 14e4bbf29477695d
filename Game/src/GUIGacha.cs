/*
 * Draws the capsule-toy screen on each GUI pass according to GachaManager's static cmode: the
 * waiting layout, the drawn chick's layout, or, in any other mode, only the footer. Presses are
 * handed to the GachaManager found by tag at Start, which runs the handle turn as a coroutine
 * started here. isDrawn records that the handle was pulled, so a later Back goes to the title.
 */
using UnityEngine;

/// <summary>
/// Capsule-toy screen: while waiting, the draws left, the handle and Back; once a chick is out,
/// its name, a NEW and a RARE mark when they apply, and OK.
/// </summary>
[System.Serializable]
public class GUIGacha : GUIComm {
	private GachaManager gmgr;
	private bool isDrawn;
	[SerializeField] private bbButton buttonBack;
	[SerializeField] private bbButton buttonHandle;
	[SerializeField] private bbButton buttonOk;
	[SerializeField] private bbLabel lblCount;
	[SerializeField] private bbLabel lblTalteniaName;
	[SerializeField] private bbTexture txNew;
	[SerializeField] private bbTexture txRare;

	/// <summary>
	/// base.Start must run first: it fetches the Manager that base.OnGUI needs for the scale
	/// matrix, and every bb field needs Init before its first Show to pick its language's texture
	/// or text.
	/// </summary>
	public override void Start() {
		base.Start();
		gmgr = (GachaManager)GameObject.FindGameObjectWithTag("GachaManager").GetComponent(typeof(GachaManager));
		buttonBack.Init();
		buttonHandle.Init();
		buttonOk.Init();
		lblCount.Init();
		lblTalteniaName.Init();
		txNew.Init();
		txRare.Init();
		isDrawn = false;
	}

	public override void OnGUI() {
		base.OnGUI();
		// Lower depth values are drawn on top, so GUIs with a depth below 5 cover this screen.
		GUI.depth = 5;
		GUILayout.BeginArea(new Rect(0, 0, sw, sh));
		if (GachaManager.cmode == gchmode.Gacha) {
			GUILayout.BeginHorizontal();
			if (buttonBack.Show()) {
				Comm.PlaySound("Button");
				// Leaving a draw opened from the game without drawing goes back to the same stage.
				if (gmgr.GetCallBackManager() == mode.Game && !isDrawn) gmgr.BackToGame();
				else gmgr.BackToTitle();
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if (Manager.lang == "ja")
				lblCount.Show("ガチャ" + Manager.gachaTotalCount + "回");
			else
				lblCount.Show("Capusle toy " + Manager.gachaTotalCount + "Times");
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			// Show is called before the count is tested, so the handle is drawn even at 0, and a
			// press at 0 does nothing; isDrawn is set before the coroutine starts.
			if (buttonHandle.Show() && Manager.gachaTotalCount > 0) {
				isDrawn = true;
				StartCoroutine(gmgr.RotateHandle());
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
		} else if (GachaManager.cmode == gchmode.Taltenia) {
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if (gmgr.GetIsNewItem()) txNew.Show();
			if (gmgr.GetIsRare()) txRare.Show();
			lblTalteniaName.Show(gmgr.GetTalteniaName());
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if (buttonOk.Show()) {
				Comm.PlaySound("Button");
				gmgr.PushOk();
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
		} else {
			// Fills the space so that the footer still lands at the bottom of the area.
			GUILayout.FlexibleSpace();
		}
		ShowFooter();
		GUILayout.EndArea();
	}
}
