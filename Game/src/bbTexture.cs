using UnityEngine;

/// <summary>
/// A texture per language (Japanese when Manager.lang is "ja") drawn in a style.
/// </summary>
[System.Serializable]
public class bbTexture {
	public Texture2D texture_en;
	public Texture2D texture_ja;
	public string style;
	protected Texture2D texture;

	public void Init() {
		texture = Manager.lang == "ja" && texture_ja ? texture_ja : texture_en;
	}

	public Texture2D GetTexture() { return texture; }
	public float GetWidth() { return texture.width; }
	public float GetHeight() { return texture.height; }

	public void Show() { Show(GetWidth(), GetHeight()); }

	public void Show(float w, float h) {
		GUILayout.Box(texture, style, GUILayout.Width(w), GUILayout.Height(h));
	}
}
