/*
 * Holds three static slot lists of group and prefab name pairs and stores them in PlayerPrefs: 3
 * normal slots, 1 item slot and 1 bomb slot, chosen by the names "NormalList", "ItemList" and
 * "BombList". InitMyPiyos must allocate the arrays before any other call. Set fills the first slot
 * whose group name is empty, Unset blanks the first matching slot, and IsMyItem tests for a match.
 * Each of these reads the names from the object's TalteniaDataGacha.
 */
using UnityEngine;

[System.Serializable]
public class MyItemSettings : MonoBehaviour
{
	[System.NonSerialized]
	public static MyPiyos[] myPiyos;
	[System.NonSerialized]
	public static MyPiyos[] myItemPiyos;
	[System.NonSerialized]
	public static MyPiyos[] myBomb;
	
	public static void InitMyPiyos(){
		myPiyos = InitMyPiyosSub(3);
		myItemPiyos = InitMyPiyosSub(1);
		myBomb = InitMyPiyosSub(1);
	}
	public static MyPiyos[] InitMyPiyosSub(int l){
		int idx;
		MyPiyos[] ret = new MyPiyos[l];
		
		for(idx=0; idx<ret.Length; idx++) ret[idx] = new MyPiyos();
		return ret;
	}	
	public static bool IsMyItem(GameObject obj, string listName){
		int idx;
		MyPiyos[] mpiyos = ConvertString2PiyosArray(listName);
		TalteniaDataGacha pd = obj.GetComponent<TalteniaDataGacha>();
		
		for(idx=0; idx<mpiyos.Length; idx++){
			if(mpiyos[idx].groupName == pd.groupName && mpiyos[idx].prefabName == pd.prefabName ){
				return true;
			}
		}
		return false;
	}
	public static bool SetMyItem(GameObject obj, string listName){
		int idx;
		MyPiyos[] mpiyos = ConvertString2PiyosArray(listName);
		TalteniaDataGacha pd = obj.GetComponent<TalteniaDataGacha>();
		
		for(idx=0; idx<mpiyos.Length; idx++){
			// A slot counts as free only when its group name is empty; when every slot is taken
			// nothing changes and false is returned.
			if(mpiyos[idx].groupName == string.Empty){
				mpiyos[idx].groupName = pd.groupName;
				mpiyos[idx].prefabName = pd.prefabName;
				return true;
			}
		}
		return false;
	}
	public static bool UnsetMyItem(GameObject obj, string listName){
		int idx;
		MyPiyos[] mpiyos = ConvertString2PiyosArray(listName);
		TalteniaDataGacha pd = obj.GetComponent<TalteniaDataGacha>();
		
		for(idx=0; idx<mpiyos.Length; idx++){
			if(mpiyos[idx].groupName == pd.groupName && mpiyos[idx].prefabName == pd.prefabName ){
				mpiyos[idx].groupName = string.Empty;
				mpiyos[idx].prefabName = string.Empty;
				return true;
			}
		}
		return false;
	}

	public static MyPiyos[] ConvertString2PiyosArray(string listName){
		switch(listName){
		case "NormalList":return myPiyos;
		case "ItemList":return myItemPiyos;
		case "BombList":return myBomb;
		}
		// Any other list name gives null.
		return null;
	}
	
	public static void SaveMyItemSettings() {
		SaveMyItemSettingsSub(myPiyos,"myPiyos");
		SaveMyItemSettingsSub(myItemPiyos,"myItemPiyos");
		SaveMyItemSettingsSub(myBomb,"myBomb");
	}
	private static void SaveMyItemSettingsSub(MyPiyos[] arr, string header){
		for(int idx=0; idx<arr.Length; idx++){
     		// Each slot becomes one key made of the header plus its index, e.g. myPiyos2 holding
     		// "g,p" for group g and prefab p.
     		PlayerPrefs.SetString(header+idx,arr[idx].groupName+","+arr[idx].prefabName);
     	}
	}
	public static void LoadMyItemSettings() {
		LoadMyItemSettings(myPiyos,"myPiyos");
		LoadMyItemSettings(myItemPiyos,"myItemPiyos");
		LoadMyItemSettings(myBomb,"myBomb");
	}
	private static void LoadMyItemSettings(MyPiyos[] arr, string header){
		int idx;
		string buf;
		string[] savedata;
		
		for(idx=0; idx<arr.Length; idx++){
			buf = PlayerPrefs.GetString(header+idx,string.Empty);
			// A missing key reads as empty, splits into one part and resets the slot. With more
			// than two parts only the first two are used, so a name that contains a comma is not
			// restored as written.
			savedata = buf.Split(',');
			if(savedata.Length > 1){
				arr[idx].groupName = savedata[0];
				arr[idx].prefabName = savedata[1];
			}else{
				arr[idx].groupName = string.Empty;
				arr[idx].prefabName = string.Empty;
			}
		}
	}
}
