/*
 * Same pattern for the soba: Reset restores the start position, and Move waits 0.85 s, plays Boyon
 * and tweens toward (0, 3, 0) over 1 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UpSoba : MonoBehaviour
{
	private Vector3 st_p = new Vector3();
	private Quaternion st_r = new Quaternion();

	public void Start() { st_p = this.gameObject.transform.position; }

	public void Reset() { this.gameObject.transform.position = st_p; }

	public IEnumerator Move()
	{
		yield return new WaitForSeconds(0.85f);
		Comm.PlaySound("Boyon");
		Comm.TweenPosition (this.gameObject, new Vector3(0, 3F, (0)), 1);
	}

}
