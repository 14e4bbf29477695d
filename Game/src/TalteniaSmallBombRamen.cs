/*
 * 2.6 seconds after start, during play, plays Gear and starts a short rise of ramen1. After that
 * it destroys itself.
 */
using UnityEngine;
using System.Collections;

public class TalteniaSmallBombRamen : MonoBehaviour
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
					Comm.PlaySound("Gear");
			cnt = 1;
		}
	}
	
	public void FixedUpdate ()
	{
		// While not in play, the counter and the movement pause.
		if(GameManager.cmode != gmode.Game)
			return;
		
		// cnt counts from 1 to 9 with a move at each step. At 10 the object is destroyed: 9 × 0.01
		// = 0.09 units of rise.
		if(cnt==10)
		{
			cnt=0;
			Destroy(gameObject);
		}

		if(cnt>0)
		{
			ramen1.transform.localPosition += new Vector3(0, 0.01f, 0);
			cnt++;
		}
	}
}
