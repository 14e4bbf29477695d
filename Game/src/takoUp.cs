/*
 * Move, run as a coroutine, waits 0.3 s, plays Gear, calls gmgr.AllTalteniaWakeUp and tweens the
 * object upward over 1 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class takoUp : MonoBehaviour
{
	private GameManager gmgr;
	private Vector3 st_p = new Vector3();
	private Quaternion st_r = new Quaternion();

	public void Start()
	{
		st_p = this.gameObject.transform.position;
		gmgr= GameObject.FindGameObjectWithTag("GameManager").GetComponent(typeof(GameManager)) as GameManager;
	}

	public void Reset() {}

	public IEnumerator Move()
	{
		yield return new WaitForSeconds(0.3f);
		Comm.PlaySound("Gear");
		gmgr.AllTalteniaWakeUp();
		// Only y is relative, and x and z go to 0, so from (2, 1, 0) the target is (0, 2.3, 0).
		Comm.TweenPosition(this.gameObject, new Vector3(0, this.gameObject.transform.position.y+1.3f,0), 1.0f);
	}
}
