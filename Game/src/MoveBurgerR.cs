/*
 * Mirror of MoveBurgerL: Move, run as a coroutine, waits 1.5 s, slides the piece 0.65 along -x
 * over 0.5 s, waits 0.5 s, plays the Weapon sound and drops it 0.15 in y over 0.1 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MoveBurgerR : MonoBehaviour
{
	private GameManager gmgr;
	private Vector3 st_p = new Vector3();
	private Quaternion st_r = new Quaternion();

	public void Start()
	{
		st_p = this.gameObject.transform.position;
		gmgr= GameObject.FindGameObjectWithTag("GameManager").GetComponent(typeof(GameManager)) as GameManager;
	}

	public void Reset()
	{
	}

	public IEnumerator Move()
	{
		yield return new WaitForSeconds(1.5f);
		// The target is computed from the current position, so running Move again shifts the piece
		// a further 0.65 left rather than to a fixed spot.
		Comm.TweenPosition(this.gameObject, new Vector3((this.gameObject.transform.position.x-0.65f),this.gameObject.transform.position.y,this.gameObject.transform.position.z),0.5f);
		yield return new WaitForSeconds(0.5f);
		Comm.PlaySound("Weapon");
		Comm.TweenPosition(this.gameObject, new Vector3(this.gameObject.transform.position.x,(this.gameObject.transform.position.y-0.15f),this.gameObject.transform.position.z),0.1f);
	}

}
