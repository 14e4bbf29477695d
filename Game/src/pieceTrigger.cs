/*
 * Raises a pizza piece the first time something touches its trigger, for at most three pieces per
 * round, counted in the static pizzaManager.isUp. Each raised piece takes its height from
 * pizzaManager.pizzaUpHeight in the order it rose, and Update lifts it until it clears that
 * height.
 */
using UnityEngine;

[System.Serializable]
public class pieceTrigger : MonoBehaviour
{
	public static float torque = 0.2F;
	private GameObject piece;
	private GameObject taltenia2;
	private GameObject ch1;
	private GameObject ch2;
	private bool isMoving;
	private bool isUp;
	private Vector3 basePosition = new Vector3();
	private float upHeight;

	/// <summary>
	/// Must run before Reset and OnTriggerEnter, since both use piece and basePosition.
	/// </summary>
	public void Init() {
		this.piece = this.transform.parent.gameObject;
		this.basePosition = this.piece.transform.position;
	}
	public void Reset() {
		this.isMoving = false;
		this.isUp = false;
		this.piece.transform.position = this.basePosition;
		
		// OnTriggerEnter relies on taltenia2, which only this method assigns.
		taltenia2 = this.piece.transform.FindChild("pizza_Orange").gameObject;
		taltenia2.SetActiveRecursively(false);
	}
	public void OnTriggerEnter(Collider coll){
		if (GameManager.cmode==gmode.Game)
		if (isUp || pizzaManager.isUp != 3) {
			if (coll.gameObject.tag == "Taltenia") {
				FixedJoint joint = (FixedJoint)coll.gameObject.AddComponent (typeof(FixedJoint));
				joint.breakTorque =torque;
				joint.connectedBody = this.gameObject.transform.parent.rigidbody;
			}
			
			if (pizzaManager.isUp != 3 && !isUp) {
				this.taltenia2.SetActiveRecursively(true);
				pizzaManager.isUp++;	
				this.isUp = true;
				this.isMoving = true;
				Comm.PlaySound("Boyon");
				// Because isUp was just incremented, the first piece raised uses pizzaUpHeight[0]
				// and the third uses [2].
				this.upHeight = pizzaManager.pizzaUpHeight[pizzaManager.isUp-1];
			}
		}
	}
	public void Update() {
		if (this.isMoving) {
			this.piece.transform.position = new Vector3(this.piece.transform.position.x,this.piece.transform.position.y+0.05f,this.piece.transform.position.z);

			// The piece stops only after exceeding upHeight, so it can overshoot by up to one 0.05
			// step: with upHeight 0.12 it stops at 0.15 above base.
			if (this.piece.transform.position.y - this.basePosition.y > this.upHeight )
				this.isMoving = false;
		}
	}


}
