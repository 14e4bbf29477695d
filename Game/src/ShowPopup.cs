/*
 * Draws a message box centered on screen: the background texture, then an unlabeled 100 by 100
 * button that closes the box by deactivating its GameObject, then the message label. Start sizes
 * the box from the background texture, and SetText forwards to the label.
 */
using UnityEngine;

[System.Serializable]
public class ShowPopup : GUIComm
{
	private int i;
	private int offsetLR = 30;
	
	public bbTexture txBack;
	public bbTexture txDisp;
	public bbLabel lblDisp;
	
	public float pw;					// popupWidth
	public float ph;					// popupHeigth
	
	public override void SetText(string buf){lblDisp.SetText(buf);}
	
	public override void Start(){
		base.Start();
		txBack.Init();
		txDisp.Init();
		lblDisp.Init();
		pw = txBack.GetWidth();
		ph = txBack.GetHeight();
	}
	
	public override void OnGUI() {
		base.OnGUI();
		
		// Depth 0 keeps the box in front of ShowPopupBack, which draws at depth 1.
		GUI.depth = 0;
		
		// Centering example: sw 960 and pw 400 give x = 280. The second area reuses this rect so
		// the button and label sit over the background.
		GUILayout.BeginArea(new Rect((sw-pw)/2, (sh-ph)/2, pw, ph));
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		txBack.Show();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		GUILayout.BeginArea(new Rect((sw-pw)/2, (sh-ph)/2, pw, ph));
		GUILayout.Space(30);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if(GUILayout.Button(string.Empty,GUILayout.Width(100),GUILayout.Height(100))){
			Comm.PlaySound("Button");
			gameObject.SetActive(false);
		}
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		lblDisp.Show();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();

		GUILayout.EndArea();
	}
}
