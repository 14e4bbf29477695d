/*
 * Downloads an RSS feed, turns each item element into an XmlNews record and publishes the result
 * through static fields. LoadRSS blocks while it fetches and parses, then sets news and isLoadRSS.
 * GetIsArrivalLatestNews reads both to check whether the first item is newer than a given date.
 * Any exception during loading is only logged, so the previous news and flag stay as they were.
 */
using UnityEngine;

using System;
using System.Xml;

public class TalteniaNewsRSSLoder : MonoBehaviour {

	public static bool isLoadRSS;

	public static XmlNews[] news = null;

	public static void LoadRSS(){
		string url = "http://www.news-feed.example/news/?feed=rss2";
		try{
			XmlDocument xDoc = new XmlDocument();
			XmlReaderSettings settings = new XmlReaderSettings();
			// Ignore skips any DOCTYPE instead of rejecting the document.
			settings.DtdProcessing = DtdProcessing.Ignore;
			using (XmlReader reader = XmlReader.Create(url, settings)) {
				xDoc.Load(reader);
			}
			if (xDoc != null){
				XmlNodeList xl = xDoc.GetElementsByTagName("item");
				// A feed with no items gives an empty array and isLoadRSS false, so
				// GetIsArrivalLatestNews never indexes it. The items are read into a local array
				// that replaces news only once all of them have parsed.
				XmlNews[] news = new XmlNews[xl.Count];
				int i = 0;
				foreach (XmlNode xn in xl) {
					XmlNodeList xnl = xn.ChildNodes;
					news[i] = new XmlNews();
					foreach (XmlNode xnf in xnl) {
						if(xnf.Name == "title"){
							news[i].newsTitle = xnf.InnerText;
						}
						// DateTime.Parse throws on an unreadable pubDate, which aborts the whole
						// load through the catch below. Single-digit months and days are not
						// zero-padded.
						if(xnf.Name == "pubDate"){
							news[i].newsDate = ConvertDate(xnf.InnerText);
						}
						if(xnf.Name == "pubDate"){
							news[i].newsDateTime = ConvertDateTime(xnf.InnerText);
						}
						if(xnf.Name == "link"){
							news[i].newsURL = xnf.InnerText;
						}
					}
					i++;
				}
				TalteniaNewsRSSLoder.news = news;
				if(news.Length > 0){
					isLoadRSS = true;
				}else{
					isLoadRSS = false;
				}
			}
		}
		catch(Exception exp){
			Debug.Log(exp.Message+"  RSS Error");
		}
	}

	private static string ConvertDate(string s){
		DateTime dt = DateTime.Parse(s);
		return dt.Year+"/"+dt.Month+"/"+dt.Day;
	}
	private static string ConvertDateTime(string s){
		DateTime dt = DateTime.Parse(s);
		return dt.Year+"/"+dt.Month+"/"+dt.Day+" "+ dt.Hour+":"+dt.Minute+":"+dt.Second;
	}
	public static bool GetIsArrivalLatestNews(string dt){
		// The first item is taken as the newest, and only its date part is compared. If isLoadRSS
		// is false, the check short-circuits before news is indexed. A dt that cannot be parsed
		// throws here uncaught.
		if(isLoadRSS && DateTime.Compare(DateTime.Parse(news[0].newsDate),DateTime.Parse(dt)) == 1){
			return true;
		}
		return false;
	}

}
public class XmlNews{
	public string newsDate;
	public string newsTitle;
	public string newsURL;
	public string newsDateTime;
}
