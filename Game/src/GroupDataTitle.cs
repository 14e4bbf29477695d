/*
 * Holds a group's title artwork, models and stage data. Init prepares only the title texture.
 */
using UnityEngine;
[System.Serializable]
public class GroupDataTitle : MonoBehaviour {
	
	[SerializeField]
	private  bbTexture  titleMain;
	
	[SerializeField]
	public  GameObject  titleModel;
	
	[SerializeField]
	public  GameObject  titleTaltenia;
	
	public  StageDataTitle[]  stageDatas;
	
	
	public virtual bbTexture GetTitleMain() {
		return this.titleMain;
	}
	
	public virtual void  Init() {
		this.titleMain.Init();
	}
}
