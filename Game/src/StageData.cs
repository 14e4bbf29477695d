/*
 * Holds one stage's menu data. Init picks the Japanese name when Manager.lang is "ja" and the
 * English one otherwise, and replaces both score arrays with zeroed ones of highScoreRecordMax
 * entries, so it must run before Settings.Load fills them.
 */
using UnityEngine;

[System.Serializable]
public class StageData : MonoBehaviour
{
	public stageTag stageTag;
	public string stageName;
	public string stageName_ja;
	public string stageName_en;
	public bool isEnable;
	public int[] arrHighScoreClassic;
	public int[] arrHighScoreAdvance;
	public int difficulty;
	public Texture2D txMenu;
	
	public virtual void Init(){
		if(Manager.lang=="ja")stageName=stageName_ja;
		else stageName=stageName_en;
		arrHighScoreClassic = new int[Manager.highScoreRecordMax];
		arrHighScoreAdvance = new int[Manager.highScoreRecordMax];
	}
}
