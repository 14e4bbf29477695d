/*
 * One favourite chick, joined as group/prefab by BulletSelector.
 */
using UnityEngine;

[System.Serializable]
public class MyPiyos
{
	public string groupName;
	public string prefabName;
}
