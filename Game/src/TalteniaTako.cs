/*
 * After 2.6 seconds, grows the object during play.
 */
using UnityEngine;
using System.Collections;

public class TalteniaTako : MonoBehaviour
{
	private GameManager gmgr;
	private bool isStartBig;
	private int cnt;
	// Use this for initialization
	public void Start ()
	{
		isStartBig = false;
		cnt = 0;
		gmgr = (GameManager)GameObject.FindGameObjectWithTag("GameManager").GetComponent(typeof(GameManager));
		StartCoroutine(StartBomb());
	}
	
	public IEnumerator StartBomb()
	{
		yield return new WaitForSeconds(2.6F);
		isStartBig = true;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if(GameManager.cmode != gmode.Game)
			return;

		if(isStartBig==true)
		{
			if(gameObject != null)
			{
				// Growth stops once x reaches 1.5. From scale 1, 1.01^41 ≈ 1.504, so 41 growth
				// steps, about 820 counted frames.
				if((gameObject.transform.localScale.x < 1.5f))
				{
					cnt++;
					// The count is frame-based, so the growth rate follows the frame rate.
					if(cnt==20)
					{
						gameObject.transform.localScale = gameObject.transform.localScale * 1.01f;
						// Wakes a sleeping rigidbody so physics takes in the new size.
						gameObject.rigidbody.WakeUp();
						cnt = 0;
					}
				}
			}
		}
	}
}
