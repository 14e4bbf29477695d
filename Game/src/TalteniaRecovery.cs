/*
 * Three seconds after start, during play only, plays the Recovery sound and hides box. After 0.1
 * seconds it shows par and starts GameManager.Recovery.
 */
using UnityEngine;
using System.Collections;

public class TalteniaRecovery : MonoBehaviour
{
	[SerializeField]
	private GameObject box;
	[SerializeField]
	private GameObject par;
	
	public void Start ()
	{
		StartCoroutine(StartRecovery());
	}
	
	public IEnumerator StartRecovery()
	{
		yield return new WaitForSeconds(3.0F);
		// The lookup needs an object tagged GameManager.
		GameManager gmgr = (GameManager)GameObject.FindGameObjectWithTag("GameManager").GetComponent(typeof(GameManager));
		if(GameManager.cmode == gmode.Game)
		{
					Comm.PlaySound("Recovery");
			// A destroyed object compares false, so the parts are not touched after removal.
			if(gameObject)
				box.SetActive(false);
			yield return new WaitForSeconds(0.1F);
			if(gameObject)
				par.SetActive(true);
				
			StartCoroutine(gmgr.Recovery());
		}
	}
}
