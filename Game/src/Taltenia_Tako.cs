/*
 * Bobs a rigidbody in y about its start position: each physics step outside Prepare mode adds 2
 * degrees to deg and places the body at origin plus sin(deg) times L.
 */
using UnityEngine;

[System.Serializable]
public class Taltenia_Tako : MonoBehaviour
{
    public static float L1 = 0.5f;
    public static float L2 = 0.7f;
    public Vector3 origin;
    public float deg;
    public GameManager gmgr;
    public float L;

    public void Start()
    {
    	gmgr= GameObject.FindGameObjectWithTag("GameManager").GetComponent(typeof(GameManager)) as GameManager;
    	this.origin = this.rigidbody.position;
        this.Reset();
    }

    public void Reset () 
    {
    	this.rigidbody.position = this.origin;
    	this.L = L1;
    	// Sin(270°) is -1, so a reset starts the body at its lowest point, origin.y - 0.5.
    	this.deg = 270;
    	this.setTalteniaPosition();
    }

    public void setTalteniaPosition () {
    	var v = new Vector3(
        	0, 
        	Mathf.Sin(deg * Mathf.Deg2Rad) * L,
        	0);
        this.rigidbody.MovePosition(origin + v);

    }

    public void FixedUpdate(){
        if (GameManager.cmode!=gmode.Prepare) {
	        this.deg += 2;
	        this.setTalteniaPosition();
	        if (this.deg >= 360)
	        	this.deg = 0;
	        // Steps of 2 from 0 hit 270 exactly, so the swap fires once per 180-step cycle at the
	        // bottom of the swing, and alternate cycles dip 0.5 then 0.7 below origin.
	        if (this.deg == 270) {
	        	if (L1 == this.L)
	        		this.L = L2;
	        	else
	        		this.L = L1;
	        }
	    }
    }
}
