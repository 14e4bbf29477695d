/*
 * Start records the bear's position and Reset returns it there; Move, run as a coroutine, waits
 * 1.2 s, plays Boyon and tweens the bear toward the zero vector over 0.5 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UpBear : MonoBehaviour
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
		yield return new WaitForSeconds(1.2f);
		Comm.PlaySound("Boyon");
		Comm.TweenPosition(this.gameObject, new Vector3(0,0,0), 0.5f);
	}

}
