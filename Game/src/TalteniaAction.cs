/*
 * Renames itself TalteniaBody and relays MoveEye and MoveFoot to the body stored by Init.
 */
using UnityEngine;

public class TalteniaAction : MonoBehaviour
{
	private GameObject objBody;

	// Use this for initialization
	public void Init (GameObject obj)
	{
		name = "TalteniaBody";
		objBody = obj;
	}

	/// <summary>
	/// Init must have run first, or objBody is null.
	/// </summary>
	public void MoveEye ()
	{
		objBody.SendMessage("MoveEye");
	}
	
	public void MoveFoot ()
	{
		objBody.SendMessage("MoveFoot");
	}
}
