/*
 * Move, run as a coroutine, waits 0.5 s, plays the Weapon sound and switches on the child named
 * "move".
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MoveCheese2 : MonoBehaviour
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
		Comm.PlaySound("Weapon");
		// FindChild returns null when no child matches the name, and this call then throws.
		this.gameObject.transform.FindChild("move").gameObject.SetActive(true);
	}
}
