/*
 * From Start, rocks the object about z to 5 degrees and back, looping forever.
 */
using System;
using UnityEngine;
[System.Serializable]
public class TalteniaYure : MonoBehaviour {
	
	public virtual void Start()
	{
		iTween.RotateTo(this.gameObject,iTween.Hash("z",5f, "time",1f,"looptype", iTween.LoopType.pingPong, "EaseType",iTween.EaseType.linear));

	}
	
	virtual public void  Update() {
	}
}
