/*
 * Copies Manager's static options and every stage's high-score tables to and from PlayerPrefs,
 * using fixed defaults for keys never saved. Also stores per-item gacha counts and a news
 * timestamp string. Save and Load call Init only to raise isInit. Load writes into each stage's
 * existing score arrays, so StageData.Init must already have allocated them with
 * highScoreRecordMax entries.
 */
using UnityEngine;

[System.Serializable]
public class Settings : MonoBehaviour
{
	[System.NonSerialized]
	public static bool isInit = false;
	
	public static int ToInt(bool v){return v?1:0;}
	/// <summary>
	/// Only 1 maps to true; any other value, e.g. 2, gives false.
	/// </summary>
	public static bool ToBoolean(int v){return v==1?true:false;}
	
	public static void Init(){
		isInit = true;
	}
	
	public static void Save() 
	{
		if(!isInit)Init();
		int idx;
		int idx2;
		
		// Audio Volume
		PlayerPrefs.SetFloat("volume", Manager.volume);
		
		// NextTalteniaPosition
		PlayerPrefs.SetInt("nextTalteniaPosition", Manager.nextTalteniaPosition);
		
		// GameMode
		PlayerPrefs.SetInt("gameMode", Manager.gameMode);
		
		// talteniaQuality
		PlayerPrefs.SetInt("talteniaQuality", Manager.talteniaQuality);

		// gachaTotalCount
		PlayerPrefs.SetInt("gachaTotalCount", Manager.gachaTotalCount);
		
		// back model
		PlayerPrefs.SetInt("isvBackModel", Manager.isvBackModel);

        // Stage Data
		Manager mgr = Comm.GetManager() as Manager;
		// Score keys join list, stage tag, "No" and rank, e.g. highScoreClassic, tag T and rank 0
		// give highScoreClassicTNo0, so each stage needs its own tag or their scores share keys.
		for(idx=0; idx<mgr.stgs.Length; idx++){
			StageData stg = mgr.stgs[idx];
			for(idx2=0; idx2<Manager.highScoreRecordMax; idx2++){
				PlayerPrefs.SetInt("highScoreAdvance"+stg.stageTag+"No"+idx2,stg.arrHighScoreAdvance[idx2]);
				PlayerPrefs.SetInt("highScoreClassic"+stg.stageTag+"No"+idx2,stg.arrHighScoreClassic[idx2]);
			}
		}
		Debug.Log("Save Data!!");
	}
	
	public static void Load() 
	{
		if(!isInit)Init();
		int idx;
		int idx2;
		
		// Audio Volume
		Manager.volume = PlayerPrefs.GetFloat("volume", 0.5f);
		
		// TalteniaQuality
		Manager.talteniaQuality = PlayerPrefs.GetInt("talteniaQuality", 1);
		
		// NextTalteniaPosition
		Manager.nextTalteniaPosition = PlayerPrefs.GetInt("nextTalteniaPosition", 0);
		
		// GameMode
		Manager.gameMode = PlayerPrefs.GetInt("gameMode", 1);

		// gachaTotalCount
		Manager.gachaTotalCount = PlayerPrefs.GetInt("gachaTotalCount", 5);
		
		// back model
		Manager.isvBackModel = PlayerPrefs.GetInt("isvBackModel", 1);

		// Stage Data
		Manager mgr = Comm.GetManager() as Manager;
		for(idx=0; idx<mgr.stgs.Length; idx++){
			StageData stg = mgr.stgs[idx];
			for(idx2=0; idx2<Manager.highScoreRecordMax; idx2++){
				// Ranks never saved load as 0.
				stg.arrHighScoreAdvance[idx2] = PlayerPrefs.GetInt("highScoreAdvance"+stg.stageTag+"No"+idx2,0);
				stg.arrHighScoreClassic[idx2] = PlayerPrefs.GetInt("highScoreClassic"+stg.stageTag+"No"+idx2,0);
			}
		}
		Debug.Log("Load Data!!");
	}
	
	public static void Delete()
	{
		if(!isInit)Init();
		// Removes every PlayerPrefs key, including the slot lists written by MyItemSettings, while
		// the values already in memory stay as they are.
		PlayerPrefs.DeleteAll();
		Debug.Log("Delete Data!!");
	}
	
	public static void SaveGachaTalteniaNum(string grp, string nm, int num){
		// The key is GachaNum_ plus group, an underscore and name; pairs never saved load as 0,
		// and the default writer stores 1.
		PlayerPrefs.SetInt("GachaNum_"+grp+"_"+nm,num);
	}
	public static int LoadGachaTalteniaNum(string grp, string nm){
		return PlayerPrefs.GetInt("GachaNum_"+grp+"_"+nm,0);
	}
	public static void SaveGachaTalteniaNumDefault(string grp, string nm){
		PlayerPrefs.SetInt("GachaNum_"+grp+"_"+nm,1);
	}
	
	public static string LoadLatestNewsRSSDateTime(){
		// A fixed default string comes back when nothing has been stored yet.
		return PlayerPrefs.GetString("LatestNewsRSSDateTime","2000/01/01 00:00:00");
	}
	public static void SaveLatestNewsRSSDateTime(string dt){
		PlayerPrefs.SetString("LatestNewsRSSDateTime",dt);
	}
}
