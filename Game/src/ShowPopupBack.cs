/*
 * Fills the whole screen with a GrayBack-styled area and a full-screen button that does nothing,
 * catching clicks behind the popup drawn at depth 0.
 */
using UnityEngine;

[System.Serializable]
public class ShowPopupBack : GUIComm
{
	public override void Start(){
		base.Start();
	}
	
	public override void OnGUI() {
		base.OnGUI();
		GUI.depth = 1;
		GUILayout.BeginArea(new Rect(0, 0, sw, sh),string.Empty,"GrayBack");
		if(GUILayout.Button(string.Empty,GUILayout.Width(sw),GUILayout.Height(sh))){
		}
		GUILayout.EndArea();
	}
}
