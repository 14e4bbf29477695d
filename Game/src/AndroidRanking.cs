/*
 * Maps stage tags to numeric stage IDs, and sends scores to or fetches rankings from the ranking
 * server through ComLib. The player's server-assigned user ID is kept in PlayerPrefs under
 * "UserId". Each request opens its own ComLib, makes one blocking call inside a coroutine and then
 * closes it. Because that call comes before the coroutine's first yield, it finishes within
 * StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using QuasaTo;

public class AndroidRanking : MonoBehaviour {

	/// <summary>
	/// Holds the last ranking fetched by GetScoreSub. It is null after a failed fetch and before
	/// any fetch.
	/// </summary>
	ComLib.AnswerRanking ansRankings;

	private string serverName = "score.example";
	private int port = 8888;
	private string authKey = "AUTH_KEY_PLACEHOLDER";

	// Use this for initialization
	void Start () {
	}

	// カテゴリ名をStageIDに変換
	public int ConvertStageTagToInt(string stageTag){

		// -1 stays the result for any tag that is in neither chain. For example, "Ramen" gives 9,
		// "RamenClassic" gives 109 and an unknown tag gives -1; callers test for -1 before
		// sending.
		int targetStage = -1;
		//EasyMode
		if(stageTag == "Don"){
			targetStage = 0;
		}else if(stageTag == "Morisoba"){
			targetStage = 1;
		}else if(stageTag == "Tako"){
			targetStage = 2;
		}else if(stageTag == "WaterMelon"){
			targetStage = 3;
		}else if(stageTag == "Kyuu"){
			targetStage = 4;
		}else if(stageTag == "Bento"){
			targetStage = 5;
		}else if(stageTag == "Cake"){
			targetStage = 6;
		}else if(stageTag == "Burger"){
			targetStage = 7;
		}else if(stageTag == "Curry"){
			targetStage = 8;
		}else if(stageTag == "Ramen"){
			targetStage = 9;
		}else if(stageTag == "Pizza"){
			targetStage = 10;
		}else if(stageTag == "Funamori"){
			targetStage = 11;
		}else if(stageTag == "PanCake"){
			targetStage = 12;
		}else if(stageTag == "Yamucha"){
			targetStage = 13;
		}

		//厳選ステージ
		if(stageTag == "DonClassic"){
			targetStage = 100;
		}else if(stageTag == "MorisobaClassic"){
			targetStage = 101;
		}else if(stageTag == "TakoClassic"){
			targetStage = 102;
		}else if(stageTag == "WaterMelonClassic"){
			targetStage = 103;
		}else if(stageTag == "KyuuClassic"){
			targetStage = 104;
		}else if(stageTag == "BentoClassic"){
			targetStage = 105;
		}else if(stageTag == "CakeClassic"){
			targetStage = 106;
		}else if(stageTag == "BurgerClassic"){
			targetStage = 107;
		}else if(stageTag == "CurryClassic"){
			targetStage = 108;
		}else if(stageTag == "RamenClassic"){
			targetStage = 109;
		}else if(stageTag == "PizzaClassic"){
			targetStage = 110;
		}else if(stageTag == "FunamoriClassic"){
			targetStage = 111;
		}else if(stageTag == "PanCakeClassic"){
			targetStage = 112;
		}else if(stageTag == "YamuchaClassic"){
			targetStage = 113;
		}

		if(targetStage == -1){
			Debug.Log("Error: StageTag"+ stageTag + " Can't Convert********************!!");
		}else{
			Debug.Log("StageTag"+ stageTag + " Convert to " + targetStage);
		}
		return targetStage;	
	}

	// サーバーにスコア送信
	public void SendScore(int stageID,int score)
	{
		StartCoroutine(SendScoreSub(stageID, score));
	}
	IEnumerator SendScoreSub(int stageID,int score)
	{
		// ユーザーIDを取得（該当データが無い場合は0を返す）
		var userID  = PlayerPrefs.GetInt("UserId", 0);
		
		ComLib c = new ComLib(serverName, port, authKey);
		
		// サーバーへ送信
		var ans = c.SendScore(stageID, userID,string.Empty, score);

		// A null reply means every attempt failed, and the stored ID is then kept as it was. On
		// success the ID from the reply is saved, so a first send with ID 0 receives an ID and
		// later sends reuse it.
		if (ans != null) {
			PlayerPrefs.SetInt("UserId", ans.UserId);
		}else{
			Debug.Log("SendScore : ERROR!!");
		}

		c.Close();
	    yield return null;	
	}

	// サーバーからランキング情報を取得
	public QuasaTo.ComLib.AnswerRanking GetScore(int stageID, int start_num, int count)
	{
		StartCoroutine(GetScoreSub(stageID, start_num, count));
		// StartCoroutine runs GetScoreSub up to its yield before returning, so ansRankings already
		// holds this request's result or null.
		return(ansRankings);
	}
	IEnumerator GetScoreSub(int stageID, int start_num, int count)
	{
		// ユーザーIDを取得（該当データが無い場合は0を返す）
		var userID  = PlayerPrefs.GetInt("UserId", 0);
		
		ComLib c = new ComLib(serverName, port, authKey);
		
		// サーバーから取得
		var ans = c.GetRanking(stageID, userID, start_num, count);
		
		if (ans != null) {
			ansRankings = ans;	
		}else{
			ansRankings = null;
			Debug.Log("GetScore : ERROR!!");
		}

		c.Close();
	    yield return null;	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
