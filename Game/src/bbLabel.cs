using UnityEngine;

/// <summary>
/// A text per language (Japanese when Manager.lang is "ja") drawn in a style. A text given by
/// SetText before Init is kept.
/// </summary>
[System.Serializable]
public class bbLabel {
	public string text_en;
	public string text_ja;
	public string style;
	protected string text;

	public void Init() {
		if (text == null) text = Manager.lang == "ja" ? text_ja : text_en;
	}

	public void SetText(string buf) { text = buf; }

	public void Show() { Show(text); }

	public void Show(string s) {
		GUILayout.Label(s, style);
	}

	public void Show(string s, float width) {
		GUILayout.Label(s, style, GUILayout.Width(width));
	}
}
