/*
 * Hides every bento and shows one picked at random from the indices the stored high score unlocks,
 * falling back to bentos[0].
 */
using UnityEngine;

[System.Serializable]
public class SelectBento : MonoBehaviour
{
	private GameManager gmgr;

	[SerializeField] GameObject[] bentos;


	public void Start ()
	{
		gmgr= GameObject.FindGameObjectWithTag("GameManager").gameObject.GetComponent(typeof(GameManager)) as GameManager;
		int type=0;
		int highest_type=0;
		int score = gmgr.GetHighScore(0);
		if (score > 59)
			highest_type = 4;
		else if (score > 49)
			highest_type = 3;
		else if (score > 39)
			highest_type = 2;
		else if (score > 29)
			highest_type = 1;
			
		// Integer Random.Range excludes its max, so type is 0..highest_type; a score of 45 gives
		// highest_type 2 and picks 0, 1 or 2 evenly.
		type = UnityEngine.Random.Range(0,(highest_type+1));
		
		
		for (int i = 0; i < bentos.Length; i++)
			bentos[i].SetActive(false);
			
		if (type<bentos.Length)
			if (bentos[type])
				bentos[type].SetActive(true);
			else
				bentos[0].SetActive(true);
		else
			bentos[0].SetActive(true);
	}

}
