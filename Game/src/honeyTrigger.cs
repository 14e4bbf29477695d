/*
 * In Game mode, sticks any body tagged Taltenia or Taltenia2 that enters the trigger to the
 * parent's rigidbody with a FixedJoint that breaks past torque 0.2.
 */
using UnityEngine;

[System.Serializable]
public class honeyTrigger : MonoBehaviour {
	public static float torque = 0.2f;

	public void OnTriggerEnter(Collider coll) {
		if (GameManager.cmode==gmode.Game)
		if (coll.gameObject.tag == "Taltenia" || coll.gameObject.tag == "Taltenia2" ) {
			FixedJoint joint = (FixedJoint)coll.gameObject.AddComponent (typeof(FixedJoint));
			joint.breakTorque =torque;
			joint.connectedBody = this.gameObject.transform.parent.rigidbody;
	    }
	}
}
