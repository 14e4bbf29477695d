/*
 * Holds one stage's menu button, which Init prepares.
 */
using UnityEngine;
[System.Serializable]
public class StageDataTitle : MonoBehaviour {
	
	public  bbButton  buttonMenu;
	
	public virtual void  Init() {
		this.buttonMenu.Init();
	}
}
