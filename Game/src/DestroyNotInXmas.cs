/*
 * Counterpart of DestroyInXmas: destroys its own game object on wake when Comm.isInTime accepts
 * the window passed below.
 */
using UnityEngine;

[System.Serializable]
public class DestroyNotInXmas : MonoBehaviour
{
	public void Awake()
	{
		if(Comm.isInTime("1/1","11/19"))
			Destroy(this.gameObject);
	}
}
