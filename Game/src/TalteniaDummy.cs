/*
 * On start, swaps itself for a TalteniaBody instance under the same parent. It passes that
 * instance to the parent's Init and then destroys itself.
 */
using UnityEngine;

public class TalteniaDummy : MonoBehaviour
{
	[SerializeField]
	private GameObject talteniaBody;
	
	public void Start ()
	{
		Transform from = transform;
		GameObject obj = (GameObject)Instantiate(talteniaBody, from.position, from.rotation);
		obj.name = "TalteniaBody";
		obj.transform.parent = transform.parent.transform;
		// Sets the local scale back to 1 after reparenting.
		obj.transform.localScale = new Vector3(1, 1, 1);
		(transform.parent).SendMessage("Init", obj);
		// The dummy is removed once the real body is created.
		Destroy(gameObject);
	}
}
