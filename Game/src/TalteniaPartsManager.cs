/*
 * Animates the chick's parts. Start keeps one random beak and shows the open eye.
 */
using UnityEngine;
using System.Collections;

public class TalteniaPartsManager : MonoBehaviour
{
	[SerializeField]
	private GameObject[] eye;
	[SerializeField]
	private GameObject[] foot;
	[SerializeField]
	private GameObject[] kuchibashi;

	public void Start ()
	{
		// Needs at least two eye entries. The beak array may hold any number.
		int rnd = Random.Range(0, kuchibashi.Length);
		int i;
		for(i=0; i<=kuchibashi.Length-1; i++)
		{
			if(i != rnd)
				Destroy(kuchibashi[i]);
		}
		
		eye[0].SetActive(true);
		eye[1].SetActive(false);
	}

	/// <summary>
	/// Shows eye[1] at once. MoveEye2 switches back after 0.5 seconds.
	/// </summary>
	public IEnumerator MoveEye()
	{
		eye[0].SetActive(false);
		eye[1].SetActive(true);
		
		yield return StartCoroutine(MoveEye2());
	}
	
	private IEnumerator MoveEye2()
	{
		yield return new WaitForSeconds(0.5F);
		eye[0].SetActive(true);
		eye[1].SetActive(false);
	}

	public void MoveFoot()
	{
		// Both feet turn to ±20 degrees over 0.4 seconds. iTween then calls MoveFoot2 on this
		// object to turn them back to 0.
		iTween.RotateTo(foot[0] , iTween.Hash("z", -20, "time", 0.4f, "oncomplete", "MoveFoot2", "oncompletetarget", gameObject, "islocal", true));
		iTween.RotateTo(foot[1] , iTween.Hash("z",  20, "time", 0.4f, "islocal", true));
	}
	
	private void MoveFoot2()
	{
		iTween.RotateTo(foot[0] , iTween.Hash("z",  0, "time", 0.4f, "islocal", true));		
		iTween.RotateTo(foot[1] , iTween.Hash("z",  0, "time", 0.4f, "islocal", true));		
	}
}
