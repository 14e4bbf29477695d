/**
	@file	Binding.cs
	@date	2014/04/21
*/
using UnityEngine;
public class Binding {
	public static void InitGameCenter() {
	}
	
	/**
		@brief	GameCenterの認証が完了しているか調べます。
		@return	認証が完了している場合、trueが返ります。
	*/
	public static bool isGameCenterAuth() {
		// Always reports no authentication, so any caller's GameCenter sign-in check fails.
		return false;
	}
	
	/**
		@brief	GameCenterのランキングを表示します
		@param	cat	表示したいランキングをIDで指定します。
	*/
	public static void ShowLeadersBoard(string cat) {
	}

	// androidRanking.cs Scriptで適切に送信されている
	// もし、IOSでランキングようのダイアログを使いました場合、下記の関数呼び出すことで実現できる
	public static void SendScore(int score,string cat) {
		// Creates a new GameObject with an AndroidRanking on every call. The score is sent only
		// when the category tag maps to a stage ID other than -1.
		GameObject _androidRanking = new GameObject("_AndroidRanking");
		_androidRanking.AddComponent<AndroidRanking>();

		int targetStage = _androidRanking.GetComponent<AndroidRanking>().ConvertStageTagToInt(cat);
		if(targetStage != -1){
			_androidRanking.GetComponent<AndroidRanking>().SendScore(targetStage, score);
		}
	}
}
