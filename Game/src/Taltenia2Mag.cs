using UnityEngine;

public class Taltenia2Mag : MonoBehaviour
{
	private float torque;
	
	public Taltenia2Mag()
	{
		torque = 0.2f;
	}
	
	public void OnTriggerEnter(Collider coll)
	{
		if(GameManager.cmode != gmode.Game)
			return;
		
		// This sticks to both "Taltenia" and "Taltenia2" tags, with the same weak joint as Taltenia2.
		if((coll.gameObject.tag == "Taltenia") || (coll.gameObject.tag == "Taltenia2"))
		{
			FixedJoint fj = (FixedJoint)coll.gameObject.AddComponent(typeof(FixedJoint));
			fj.breakTorque = torque;
			fj.connectedBody = gameObject.transform.parent.rigidbody;
		}
	}
}
