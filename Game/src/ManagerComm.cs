/*
 * Holds what every screen manager shares: the Manager fetched by StartManager and the one GUI
 * prefab instance made by ShowGUI and removed by HideGUI. Each virtual member does nothing and
 * gives a neutral value (false, 0, -1, null, an empty string, an empty coroutine or mode.Title). A
 * screen can therefore call any of them through a ManagerComm reference, and a manager overrides
 * only the ones its screen uses. StartManager must run before mgr is read.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the screen managers (title, game, gacha, book): the Manager, the GUI screen shown,
/// and an overridable method for each call the screens make on their manager.
/// </summary>
[System.Serializable]
public class ManagerComm : MonoBehaviour {
	protected Manager mgr;
	/// <summary>
	/// Only the latest instance is kept, and HideGUI destroys just that one, so switching screens
	/// takes HideGUI before ShowGUI.
	/// </summary>
	private GameObject gui;

	public void StartManager() {
		mgr = Comm.GetManager();
	}

	/// <summary>
	/// Each screen is a fresh instance of the prefab GUI/name under this manager.
	/// </summary>
	public void ShowGUI(string name) {
		// A name with no prefab under Resources/GUI makes Resources.Load return null, and
		// Instantiate then throws.
		gui = (GameObject)Instantiate(Resources.Load("GUI/" + name));
		// Parenting the screen under this manager means that destroying the manager's object also
		// removes the screen.
		gui.transform.parent = transform;
	}

	public void HideGUI() {
		// Unity destroys the object at the end of the frame, so the old screen may still get calls
		// in this frame; clearing gui at once lets a ShowGUI follow straight away, and a call with
		// no screen does nothing.
		if (gui) Destroy(gui);
		gui = null;
	}

	public virtual void Update() {}

	// TitleManager
	public virtual void StartTitleManager(tmode startGUI) {}
	public virtual void StartTitle1() {}
	public virtual void StartTitle2() {}
	public virtual void StartInfo() {}
	public virtual void StartConfig() {}
	public virtual void StartHowTo() {}
	/// <summary>
	/// An override started with StartCoroutine runs its steps; this base version ends on its first
	/// step.
	/// </summary>
	public virtual IEnumerator StartGame(int stage_index) { yield break; }
	public virtual IEnumerator StartTalteniaList() { yield break; }
	public virtual void CallTwitter() {}
	public virtual void CallFacebook() {}
	public virtual void CallLine() {}

	// GameManager
	public virtual void StartGameManager(int stage_index) {}
	public virtual AudioSource GetAudioSource(string s) { return null; }
	public virtual void InitDon() {}
	public virtual void MoveTalteniaParts(Transform trn, string func) {}
	public virtual Texture2D GetNextTalteniaTexture(int idx) { return null; }
	public virtual GameObject GetBulletFromBulletSet(GameObject taltenia) { return null; }
	public virtual void ChargeNextTaltenia() {}
	public virtual bool IsButtonStockEnable() { return false; }
	public virtual Texture2D GetStockTalteniaTexture(int idx) { return null; }
	/// <summary>
	/// -1 stands for no empty stock slot.
	/// </summary>
	public virtual int GetStockFirstEmptyIndex() { return -1; }
	public virtual int GetArrStockNum() { return 0; }
	public virtual IEnumerator UseStockTaltenia(int idx) { yield break; }
	public virtual IEnumerator SetStockTaltenia() { yield break; }
	/// <summary>
	/// Returns a boxed bool, so callers get an object rather than a bool.
	/// </summary>
	public virtual object CanShoot() { return false; }
	public virtual bool IsvNext() { return false; }
	public virtual bool IsNextEffecting() { return false; }
	public virtual IEnumerator UseStockTalteniaEffect() { yield break; }
	public virtual IEnumerator SetStockTalteniaEffect(int idx) { yield break; }
	public virtual void StartPrepare() {}
	public virtual void StartGame() {}
	public virtual void StartWaiting() {}
	public virtual IEnumerator StartWaitingSub() { yield break; }
	public virtual void ShowLeaderBoard() {}
	public virtual IEnumerator ShowMark() { yield break; }
	public virtual int GetMarkIdx() { return 0; }
	public virtual int GetMarkIdx(int s) { return 0; }
	public virtual void StartGameOver() {}
	public virtual void StartRankingP() {}
	public virtual void ShowAndroidWRanking() {}
	public virtual void BackToTitle(tmode m) {}
	public virtual void StartGacha() {}
	public virtual IEnumerator TalteniaFalled(Collider coll) { yield break; }
	public virtual bool IsNextBlink() { return false; }
	public virtual void SmallBombTalteniaBombed(GameObject objBomb) {}
	public virtual IEnumerator BombTaltenia() { yield break; }
	public virtual IEnumerator FallBigTaltenia() { yield break; }
	public virtual void AllTalteniaWakeUp() {}
	public virtual bool IsLifeEffecting(int idx) { return false; }
	public virtual IEnumerator Recovery() { yield break; }
	public virtual IEnumerator RecoverySub(int idx) { yield break; }
	public virtual string GetSnsString() { return string.Empty; }
	public virtual string GetStageTag() { return string.Empty; }
	public virtual int GetSettledScore() { return 0; }
	public virtual int GetPersonalRank() { return 0; }
	public virtual int GetGachaCount() { return 0; }
	public virtual int GetGachaCountScore() { return 0; }
	public virtual int GetGachaCountAngel() { return 0; }
	public virtual int GetBigTalteniaIdx() { return 0; }
	public virtual int GetHighScore(int idx) { return 0; }
	public virtual int GetScore() { return 0; }
	public virtual int GetLife() { return 0; }
	public virtual int GetLifeMax() { return 0; }
	public virtual int GetStockNum() { return 0; }
	public virtual bool GetIsvMark() { return false; }
	public virtual bool GetIsvNextTaltenia() { return false; }

	// GachaManager
	public virtual void StartGachaManager(mode cb) {}
	/// <summary>
	/// GUIGacha compares this with mode.Game to choose BackToGame; with this default, its Back
	/// always calls BackToTitle.
	/// </summary>
	public virtual mode GetCallBackManager() { return mode.Title; }
	/// <summary>
	/// GUIGacha draws its NEW mark only while this returns true, and its RARE mark only while
	/// GetIsRare does.
	/// </summary>
	public virtual bool GetIsNewItem() { return false; }
	public virtual bool GetIsRare() { return false; }
	public virtual void SetStageIndex(int idx) {}
	public virtual void AddGachaPiyos(UnityScript.Lang.Array tmp, GachaItem[] piyos) {}
	public virtual void BackToTitle() {}
	public virtual void BackToGame() {}
	/// <summary>
	/// GUIGacha starts this with StartCoroutine after a handle press while draws remain.
	/// </summary>
	public virtual IEnumerator RotateHandle() { yield break; }
	public virtual string GetTalteniaName() { return string.Empty; }
	public virtual void PushOk() {}

	// TalteniaListManager
	public virtual void StartTalteniaListManager(mode cb) {}
	public virtual Texture2D GetCGroupTexture() { return null; }
	public virtual string GetCListName() { return string.Empty; }
	public virtual string GetComplain() { return string.Empty; }
	public virtual void StartList1() {}
	public virtual void StartList2(string listName, Texture2D tx) {}
	public virtual void StartDetail() {}
	public virtual void BackToList2() {}
	public virtual void ClearTaltenia() {}
	public virtual void ShowPiyosPrevPage() {}
	public virtual void ShowPiyosNextPage() {}
	public virtual bool IsvPrevPage() { return false; }
	public virtual bool IsvNextPage() { return false; }
	public virtual void ShowPiyos(int start_idx) {}
	public virtual void AddMyTalteniaMark(GameObject obj) {}
	public virtual void DeleteMyTalteniaMark(GameObject obj) {}
	public virtual void SetAndUnsetMyTaltenia(GameObject obj) {}
	public virtual void ShowFaultMessage() {}
	/// <summary>
	/// Callers of this base version get null and must check it before using the text mesh.
	/// </summary>
	public virtual GameObject CreateTextMesh(string nm, Vector3 p) { return null; }
}
