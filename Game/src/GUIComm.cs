using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the GUI screens: the Manager, the design screen size and black board area, the
/// scaling matrix, and drawing helpers the screens share.
/// </summary>
[System.Serializable]
public class GUIComm : MonoBehaviour {
	protected Manager mgr;
	protected float sw;
	protected float sh;
	// The black board: 580 wide, 720 high, 120 from the top of the 640x960 design screen.
	protected float bbw = 580;
	protected float bbh = 720;
	protected float bbtop = 120;

	public virtual void Start() {
		mgr = Comm.GetManager();
		sw = mgr.GetScreenWidth();
		sh = mgr.GetScreenHeight();
	}

	public virtual void OnGUI() {
		GUI.matrix = mgr.GetScaleMatrix();
	}

	public virtual void Update() {}
	public virtual void FixedUpdate() {}

	public void ShowDummyBox(float w, float h) {
		GUILayout.Box(string.Empty, GUIStyle.none, GUILayout.Width(w), GUILayout.Height(h));
	}

	public void ShowDummyBox(Texture2D texture) {
		ShowDummyBox(texture.width, texture.height);
	}

	/// <summary>
	/// Shown while Sin(Time.time * 6) is above 0, about half of each 1.05 s; a blank box of the
	/// same size otherwise.
	/// </summary>
	public void ShowBlink(bbTexture tx) {
		if (Mathf.Sin(Time.time * 6) > 0) tx.Show();
		else ShowDummyBox(tx.GetTexture());
	}

	public void ShowKirimayuMessage(string text) {
		GUILayout.Label(text, "KirimayuMessage");
	}

	/// <summary>
	/// The strip at the bottom that the ad banner covers.
	/// </summary>
	public void ShowFooter() {
		GUILayout.Box(string.Empty, "Footer", GUILayout.Width(sw), GUILayout.Height(100));
	}

	public void DrawLine(float w, float h) {
		GUILayout.Box(string.Empty, "Line", GUILayout.Width(w), GUILayout.Height(h));
	}

	public void DrawTiled(Rect rect, Texture2D texture) {
		GUI.DrawTextureWithTexCoords(rect, texture, new Rect(0, 0, rect.width / texture.width, rect.height / texture.height));
	}

	public virtual void SetText(string buf) {}
	public virtual IEnumerator OpenDoor() { yield break; }
	public virtual void ShowNextTaltenia() {}
	public virtual void ShowNextTalteniaCover() {}
	public virtual void ShowScore() {}
	public virtual void ShowStockTaltenia() {}
	public virtual void ShowLife() {}
	public virtual string GetMessage() { return string.Empty; }
	public virtual IEnumerator GetRanking() { yield break; }
}
