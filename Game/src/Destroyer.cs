/*
 * Trigger zone that passes any collider tagged Taltenia or Taltenia2 to the GameManager's
 * TalteniaFalled coroutine.
 */
using UnityEngine;

// 画面下に行ったピヨを削除する
[System.Serializable]
public class Destroyer : MonoBehaviour {

	public GameManager gmgr;

	public void Start() {

		// ゲームマネージャのインスタンスを取得
		gmgr = (GameManager)GameObject.FindGameObjectWithTag("GameManager").GetComponent(typeof(GameManager));

	} // Start()



	// ピヨが落ちたときの処理
	public void OnTriggerEnter(Collider coll) {

		// Tags are compared as exact strings, so every other object entering the trigger is
		// ignored.
		if(coll.gameObject.tag == "Taltenia" || coll.gameObject.tag == "Taltenia2") {

			// ピヨ落ちの処理
			StartCoroutine(gmgr.TalteniaFalled(coll));

		} // if

	} // OnTriggerEnter()



} // Destroyer
