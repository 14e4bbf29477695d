/*
 * Move, run as a coroutine, hides the cheese by deactivating its game object 0.5 s later; Reset is
 * empty, so nothing in this class shows it again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MoveCheese : MonoBehaviour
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
		yield return new WaitForSeconds(0.5f);
		this.gameObject.SetActive(false);
	}

}
