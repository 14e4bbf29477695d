using UnityEngine;

/// <summary>
/// A button showing a texture per language; Show returns true when it is pressed.
/// </summary>
[System.Serializable]
public class bbButton : bbTexture {
	public new bool Show() { return Show(GetWidth(), GetHeight()); }

	public new bool Show(float w, float h) {
		return GUILayout.Button(texture, style, GUILayout.Width(w), GUILayout.Height(h));
	}
}
