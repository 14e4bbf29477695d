/*
 * Destroys its own game object on wake whenever Comm.isInTime accepts the window passed below.
 */
using UnityEngine;

[System.Serializable]
public class DestroyInXmas : MonoBehaviour
{
	public void Awake()
	{
		if(Comm.isInTime("11/20","12/31"))
			Destroy(this.gameObject);
	}
}
