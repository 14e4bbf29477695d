/*
 * During play, each trigger entry by an object tagged Taltenia or Taltenia2 adds a new FixedJoint
 * to that object. The joint ties it to this object's parent rigidbody and breaks above a torque of
 * 0.2.
 */
using UnityEngine;

public class Taltenia2Honey : MonoBehaviour
{
	private float torque;
	
	public Taltenia2Honey()
	{
		torque = 0.2f;
	}
	
	public void OnTriggerEnter(Collider coll)
	{
		if(GameManager.cmode != gmode.Game)
			return;
		
		// Unlike Taltenia2, this also sticks to "Taltenia2"-tagged objects.
		if((coll.gameObject.tag == "Taltenia") || (coll.gameObject.tag == "Taltenia2"))
		{
			FixedJoint fj = (FixedJoint)coll.gameObject.AddComponent(typeof(FixedJoint));
			fj.breakTorque = torque;
			fj.connectedBody = gameObject.transform.parent.rigidbody;
		}
	}
}
