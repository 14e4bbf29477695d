/*
 * Silent counterpart of UpZaru: Move waits 0.6 s and then tweens toward the zero vector over 0.2
 * s, and Reset restores the start position.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UpZaru2 : MonoBehaviour
{
	private Vector3 st_p = new Vector3();
	private Quaternion st_r = new Quaternion();

	public void Start() { st_p = this.gameObject.transform.position; }

	public void Reset() { this.gameObject.transform.position = st_p; }

	public IEnumerator Move()
	{
		yield return new WaitForSeconds(0.6f);
		Comm.TweenPosition(this.gameObject, new Vector3(0,0,0), 0.2f);
	}

}
