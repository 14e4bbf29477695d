/*
 * Holds one gacha chick entry. Init reads its names and complaint from the XML data by prefabName
 * and loads the saved collected count. It then picks the Japanese or English text.
 */
using UnityEngine;

public class TalteniaDataGacha : MonoBehaviour
{
	public int piyolist_idx;
	public int getNum;
	public string	groupName;
	public string	prefabName;
	public bool		isRare;
	public int		rateORG;
	public int		rate;
	public bool		isMyTaltenia;
	public bool		isMyItem;
	
	public string piyoname;
	private string piyoname_En;
	private string piyoname_Ja;
	public string complain;
	private string complain_En;
	private string complain_Ja;
	
	public bool GetIsRare()
	{
		return isRare;
	}
	
	public int GetGachaTalteniaNum()
	{
		return getNum;
	}
	
	public void IncreaseAndSetGachaTalteniaNum()
	{
		// The new count is saved at once under the group and prefab pair.
		getNum++;
		Settings.SaveGachaTalteniaNum(groupName, prefabName, getNum);
	}
	
	public void Init ()
	{
		XmlTaltenia taltenia = TalteniaXMLLoder.GetTaltenia(prefabName);
		// With no XML entry it returns early, leaving the names, complaint and getNum unchanged.
		if(taltenia == null)
		{
			Debug.Log("Can't find Taltenia Data : " + prefabName + " Check XMLTaltenia File!!!!");
			return;
		}

		piyoname_Ja = taltenia.name_ja; 
		piyoname_En = taltenia.name_en; 
		complain_Ja = taltenia.complain_ja;
		complain_En = taltenia.complain_en;
		
		getNum = Settings.LoadGachaTalteniaNum(groupName, prefabName);
		// English is the default, and only "ja" switches the text to Japanese.
		piyoname = piyoname_En;
		complain = complain_En;
		if(Manager.lang == "ja")
		{
			piyoname = piyoname_Ja;
			complain = complain_Ja;
		}
	}
}
