using System.Linq;
using UnityEngine;

/// <summary>
/// Loading, ordering and placing the capsule-toy chicks (prefabs under TalteniaGacha/group).
/// </summary>
public static class GachaComm {
	/// <summary>
	/// Appends the group's chicks to arr, each named after its group and prefab and given its
	/// names from the chick XML.
	/// </summary>
	public static UnityScript.Lang.Array LoadGachaTaltenia(UnityScript.Lang.Array arr, string group) {
		foreach (Object o in Resources.LoadAll("TalteniaGacha/" + group)) {
			GameObject prefab = o as GameObject;
			if (!prefab) continue;
			TalteniaDataGacha data = prefab.GetComponent<TalteniaDataGacha>();
			data.groupName = group;
			data.prefabName = prefab.name;
			data.Init();
			arr.Add(prefab);
		}
		return arr;
	}

	public static GameObject[] sortGachaPiyos(GameObject[] piyos) {
		return piyos.OrderBy(p => p.GetComponent<TalteniaDataGacha>().piyolist_idx).ToArray();
	}

	/// <summary>
	/// The instance keeps the prefab's name and reads its names and saved count afresh.
	/// </summary>
	public static GameObject InstantiateTalteniaGacha(GameObject prefab, Vector3 position, Vector3 scale, Quaternion rotation, GameObject parent) {
		GameObject obj = (GameObject)Object.Instantiate(prefab, position, rotation);
		obj.name = prefab.name;
		obj.GetComponent<TalteniaDataGacha>().Init();
		obj.transform.parent = parent.transform;
		obj.transform.localScale = scale;
		return obj;
	}
}
