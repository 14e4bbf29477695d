/*
 * Serializable group of prefabs whose Init sets the display name to the English one, switching to
 * Japanese when Manager.lang is "ja".
 */
using UnityEngine;

[System.Serializable]
public class TalteniaListData
{
	public string groupName;
	[SerializeField]
	private string groupName_ja;
	[SerializeField]
	private string groupName_en;
	public GameObject[] piyos;
	
	public virtual void Init(){
		groupName = groupName_en;
		if(Manager.lang=="ja")groupName = groupName_ja;
	}
}
