using System;
using UnityEngine;

/// <summary>
/// Helpers shared by every screen: the Manager and its sounds, season checks, placing chicks,
/// tweens, and the share links of the social services.
/// </summary>
public static class Comm {
	private static Manager manager;
	private static GameObject sound;

	public static void Init() {
		manager = (Manager)GameObject.FindGameObjectWithTag("Manager").GetComponent(typeof(Manager));
		sound = manager.transform.FindChild("Sound").gameObject;
	}

	public static Manager GetManager() {
		if (!manager) Init();
		return manager;
	}

	private static AudioSource GetSound(string name) {
		if (!sound) Init();
		Transform t = sound.transform.FindChild(name);
		if (t == null) Debug.LogError("Sound " + name + " is not found.");
		return t == null ? null : (AudioSource)t.GetComponent(typeof(AudioSource));
	}

	public static void PlaySound(string name) {
		AudioSource s = GetSound(name);
		if (s) s.Play();
	}

	public static void StopSound(string name) {
		AudioSource s = GetSound(name);
		if (s) s.Stop();
	}

	/// <summary>
	/// True when today lies between two "M/d" dates of this year, both ends included.
	/// </summary>
	public static bool isInTime(string from, string to) {
		DateTime today = DateTime.Today;
		return ToDate(from, today.Year) <= today && today <= ToDate(to, today.Year);
	}

	private static DateTime ToDate(string md, int year) {
		string[] p = md.Split('/');
		return new DateTime(year, int.Parse(p[0]), int.Parse(p[1]));
	}

	/// <summary>
	/// The instance keeps the prefab's name, which callers compare (e.g. "angel").
	/// </summary>
	public static GameObject InstantiateTaltenia(GameObject prefab, Vector3 position, Quaternion rotation, GameObject parent) {
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
		obj.name = prefab.name;
		obj.transform.parent = parent.transform;
		return obj;
	}

	/// <summary>
	/// Tweens to a world position; callers give targets computed from transform.position.
	/// </summary>
	public static void TweenPosition(GameObject obj, Vector3 position, float time) {
		iTween.MoveTo(obj, iTween.Hash("position", position, "time", time));
	}

	/// <summary>
	/// Moves by move and turns to rotation over time, then sends method to target.
	/// </summary>
	public static void Tween(GameObject obj, Vector3 move, Vector3 rotation, float time, GameObject target, string method) {
		iTween.MoveTo(obj, iTween.Hash("position", obj.transform.position + move, "time", time, "oncomplete", method, "oncompletetarget", target));
		iTween.RotateTo(obj, iTween.Hash("x", rotation.x, "y", rotation.y, "z", rotation.z, "time", time));
	}

	public static void CallTwitter(string escapedText) {
		Application.OpenURL("http://twitter.com/intent/tweet?text=" + escapedText);
	}

	public static void CallFacebook(string escapedText) {
		Application.OpenURL("http://www.facebook.com/sharer.php?t=" + escapedText);
	}

	public static void CallLine(string escapedText) {
		Application.OpenURL("http://line.me/R/msg/text/?" + escapedText);
	}
}
