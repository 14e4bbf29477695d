using UnityEngine;

/// <summary>
/// Trigger on a child: any "Taltenia" it touches is welded to this chick's parent body.
/// </summary>
public class Taltenia2 : MonoBehaviour
{
	private float torque;
	
	public Taltenia2()
	{
		torque = 0.2f;
	}
	
	public void OnTriggerEnter(Collider coll)
	{
		if(GameManager.cmode != gmode.Game)
			return;
		
		if(coll.gameObject.tag == "Taltenia")
		{
			// The joint sits on the other object and points at this parent's rigidbody; a torque
			// of 0.2 lets it break easily.
			FixedJoint fj = (FixedJoint)coll.gameObject.AddComponent(typeof(FixedJoint));
			fj.breakTorque = torque;
			fj.connectedBody = gameObject.transform.parent.rigidbody;
		}
	}
}
