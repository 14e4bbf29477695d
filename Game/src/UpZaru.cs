/*
 * Reset restores the start position; Move, as a coroutine, waits 0.6 s, plays Gear and tweens the
 * object toward (0, 1.05, 0) over 0.2 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UpZaru : MonoBehaviour
{
	private Vector3 st_p = new Vector3();
	private Quaternion st_r = new Quaternion();

	public void Start()
	{
		st_p = this.gameObject.transform.position;
	}

	public void Reset()
	{
		this.gameObject.transform.position = st_p;
	}

	public IEnumerator Move()
	{
		yield return new WaitForSeconds(0.6f);
		Comm.PlaySound("Gear");
		Comm.TweenPosition(this.gameObject, new Vector3(0,1.05f,0), 0.2f);
	}

}
