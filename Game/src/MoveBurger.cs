/*
 * Move, run as a coroutine, waits 1.05 s, plays the Gear sound, then has Comm.TweenPosition carry
 * the object toward the zero vector over 0.25 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MoveBurger : MonoBehaviour
{
	private GameManager gmgr;
	private Vector3 st_p = new Vector3();
	private Quaternion st_r = new Quaternion();

	public void Start()
	{
		st_p = this.gameObject.transform.position;
		// Fails with an exception if no active object carries the GameManager tag, since the
		// lookup then yields null.
		gmgr= GameObject.FindGameObjectWithTag("GameManager").GetComponent(typeof(GameManager)) as GameManager;
	}

	public void Reset() {}

	public IEnumerator Move()
	{
		yield return new WaitForSeconds(1.05f);
		Comm.PlaySound("Gear");
		Comm.TweenPosition(this.gameObject, new Vector3(0.0f,0,0),0.25f);
	}

}
