/*
 * Works like the ramen bomb but plays Tsuzumi and rises 0.0125 per physics step.
 */
using UnityEngine;
using System.Collections;

public class TalteniaSmallBombWan : MonoBehaviour
{
	[SerializeField]
	private GameObject ramen1;
	private int cnt;
	private GameManager gmgr;
	
	// Use this for initialization
	public void Start ()
	{
		gmgr = (GameManager)GameObject.FindGameObjectWithTag("GameManager").GetComponent(typeof(GameManager));
		cnt = 0;
		StartCoroutine(StartOpen());
	}
	
	public IEnumerator StartOpen()
	{
		yield return new WaitForSeconds(2.6F);
		if(GameManager.cmode == gmode.Game)
		{
					Comm.PlaySound("Tsuzumi");
			cnt = 1;
		}
	}
	
	public void FixedUpdate ()
	{
		if(GameManager.cmode != gmode.Game)
			return;
		
		// Nine moves happen before cnt reaches 10, so ramen1 rises 9 × 0.0125 = 0.1125 units
		// before the object is destroyed.
		if(cnt==10)
		{
			cnt=0;
			Destroy(gameObject);
		}

		if(cnt>0)
		{
			ramen1.transform.localPosition += new Vector3(0, 0.0125f, 0);
			cnt++;
		}
	}
}
