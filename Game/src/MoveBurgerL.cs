/*
 * Moves a burger piece in two stages once Move runs as a coroutine: after 1.5 s it slides 0.65
 * along +x over 0.5 s, then after another 0.5 s it drops 0.15 in y over 0.1 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MoveBurgerL : MonoBehaviour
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
		Comm.TweenPosition(this.gameObject, new Vector3((this.gameObject.transform.position.x+0.65f),this.gameObject.transform.position.y,this.gameObject.transform.position.z),0.5f);
		yield return new WaitForSeconds(0.5f);
		// The position is read after the wait, so the drop starts where the slide ended: from (1,
		// 2, 0) the slide targets (1.65, 2, 0) and the drop targets (1.65, 1.85, 0).
		Comm.TweenPosition(this.gameObject, new Vector3(this.gameObject.transform.position.x,(this.gameObject.transform.position.y-0.15f),this.gameObject.transform.position.z),0.1f);
	}

}
