using UnityEngine;
using System.Collections;
[System.Serializable]
public class TalteniaJump : MonoBehaviour {
	
	public  float  jumpHeight ;
	
	public  int  count ;
	
	
	/// <summary>
	/// Starts an endless hop loop, each half chained through the iTween oncomplete callback.
	/// </summary>
	public virtual void  Start() {
		this.count = 0;
		this.jumpHeight = 0.08f;
		JumpUp();
	}
	
	/// <summary>
	/// Every sixth hop is a high one: count reaches 5 after five small hops, then restarts at 0 after the high one.
	/// </summary>
	public virtual void  JumpUp() {
		if (this.count == 5) {
			this.jumpHeight = 0.2f;
			this.count = -1;
		} else {
			this.jumpHeight = 0.08f;
		}
		Jump(this.jumpHeight, "JumpDown");
		this.count++;
	}
	
	public virtual void  JumpDown() {
		// Descends by the same height it rose, so the chick always returns to its base.
		Jump(-this.jumpHeight, "JumpUp");
	}
	
	public virtual void  Jump(float h, string func) {
		var temp = this.gameObject.transform.position;
		var hash  = new Hashtable();
		temp.y = temp.y + h;
		hash.Add("position", temp);
		hash.Add("time", 0.25f);
		hash.Add("oncompletetarget", this.gameObject);
		hash.Add("oncomplete", func);
		iTween.MoveTo(this.gameObject, hash);
	}
}
