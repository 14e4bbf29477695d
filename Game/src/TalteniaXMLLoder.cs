/*
 * Reads an XML TextAsset at Start into a static array of XmlTaltenia records, one per taltenia
 * element, which GetTaltenia searches by tag. Until Start has run, piyos is null.
 */
using UnityEngine;

using System.Xml;

public class TalteniaXMLLoder : MonoBehaviour {

	XmlDocument doc;
	public TextAsset xmlFile;
	XmlNodeList nodeListtext;

	//開始時にXMLを読み込む
	public static XmlTaltenia[] piyos;

	void Start() {
		
		doc = new XmlDocument();
		// With no resolver, no external resources are fetched during loading.
		doc.XmlResolver = null;

		doc.LoadXml(xmlFile.text);
		
		XmlNodeList xl = doc.GetElementsByTagName("taltenia");
		
		piyos = new XmlTaltenia[xl.Count];
		int i = 0;
		foreach (XmlNode xn in xl) {
			XmlNodeList xnl = xn.ChildNodes;
			piyos[i] = new XmlTaltenia();
			// Unknown child elements are skipped, and a missing one leaves its field null.
			foreach (XmlNode xnf in xnl) {
				if(xnf.Name == "tag"){
					piyos[i].tag = xnf.InnerText;
				}
				if(xnf.Name == "name_ja"){
					piyos[i].name_ja = xnf.InnerText;
				}
				if(xnf.Name == "complain_ja"){
					piyos[i].complain_ja = xnf.InnerText;
				}
				if(xnf.Name == "name_en"){
					piyos[i].name_en = xnf.InnerText;
				}
				if(xnf.Name == "complain_en"){
					piyos[i].complain_en = xnf.InnerText;
				}
			}
			i++;
		}
	}
	public static XmlTaltenia GetTaltenia(string pn){
		// The first matching tag wins, so later duplicates are never returned. Null means no
		// match.
		for(int i=0;i<piyos.Length;i++){
			if(piyos[i].tag == pn){
				return piyos[i];
			}
		}
		return null;
	}
}
public class XmlTaltenia{
	public string tag;
	public string name_ja;
	public string complain_ja;
	public string name_en;
	public string complain_en;
}
