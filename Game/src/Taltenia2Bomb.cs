/*
 * In Game mode, any collider tagged Taltenia or Taltenia2 entering this trigger is pinned by a new
 * FixedJoint to the parent's rigidbody, breaking at torque 0.2; each entry adds another joint.
 */
using UnityEngine;

public class Taltenia2Bomb : MonoBehaviour {
	private float torque;
	
	public Taltenia2Bomb() {
		torque = 0.2f;
	}

	public virtual void OnTriggerEnter(Collider coll) {
	
		if (GameManager.cmode  == gmode.Game ) {
			if ((coll.gameObject.tag=="Taltenia")
			 || (coll.gameObject.tag=="Taltenia2")) {
		
				FixedJoint act_FixedJoint = null as FixedJoint;
		 		act_FixedJoint = coll.gameObject.AddComponent<FixedJoint>() as FixedJoint;
		 		act_FixedJoint.breakTorque = torque;
		 		act_FixedJoint.connectedBody = this.gameObject.transform.parent.rigidbody;
            }
        }
    }
}
