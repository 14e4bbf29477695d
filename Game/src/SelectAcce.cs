/*
 * On start, keeps one accessory chosen at random and destroys the rest.
 */
using UnityEngine;

public class SelectAcce : MonoBehaviour
{
	[SerializeField]
	private GameObject[] acces;
	
	public void Start ()
	{
		int rnd = Random.Range(0, acces.Length);
		int i;
		for(i=0; i<acces.Length; i++)
		{
			if(i != rnd)
				Destroy(acces[i]);
		}
	}
}
