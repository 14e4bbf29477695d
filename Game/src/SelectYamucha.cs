/*
 * Shows one of objs at random at start and hides the rest.
 */
using UnityEngine;

[System.Serializable]
public class SelectYamucha : MonoBehaviour
{

	[SerializeField] GameObject[] objs;

	public void Start ()
	{
		int type=0;
		
		// Type ranges over 0..objs.Length inclusive, and the extra value Length also lands on
		// objs[0]; with 3 objects index 0 comes up 2 times in 4.
		type = UnityEngine.Random.Range(0,(objs.Length+1));
		
		
		for (int i = 0; i < objs.Length; i++)
			objs[i].SetActive(false);
			
		if (type<objs.Length)
			if (objs[type])
				objs[type].SetActive(true);
			else
				objs[0].SetActive(true);
		else
			objs[0].SetActive(true);
	}

}
