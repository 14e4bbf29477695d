/*
 * Raises one of six child bodies, tako1 to tako6, at a time: outside Prepare mode each physics
 * step adds 1.5 degrees and lifts the chosen child by sin(deg) times L, so it rises and returns
 * over 0 to 180 degrees in 120 steps. At 180 the child is put back on its origin, a new one is
 * drawn at random and motion pauses for 1 s through StopMove.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Taltenia_Tako2 : MonoBehaviour
{
    public static float L1 = 0.4f;
    public static float L2 = 0.3f;
    private Vector3[] origin;
    private float deg;
    private GameManager gmgr;
    private GameObject[] takos;
    public int idx;
    public float L;
    private bool isMove;

    public void Start()
    {
    	gmgr= GameObject.FindGameObjectWithTag("GameManager").GetComponent(typeof(GameManager)) as GameManager;

    	this.takos = new GameObject[6];
    	this.origin = new Vector3[6];
    	for (var i=0; i<6; i++) {
    		// Children must be named tako1 to tako6 and carry a rigidbody, or this throws.
    		this.takos[i] = this.transform.FindChild("tako" + (i+1)).gameObject;
	    	this.origin[i] = this.takos[i].rigidbody.position;
    	}

    	this.L = L2;
    	this.deg = 0;
    	this.isMove = true;
    	this.SetTakoIndex();
    	
    }

    public void SetTakoIndex() {
    	// Integer Random.Range excludes the max, so idx is 0..5.
    	this.idx = UnityEngine.Random.Range(0,this.takos.Length);
    }

    public void setTalteniaPosition () {
    	// Children at idx 0 to 2 rise 0.3 (L2) and those at 3 to 5 rise 0.4 (L1); this overrides
    	// the L set in Start.
    	if (0<= idx && idx<=2)
    		L = L2;
    	else
    		L = L1;
    	var v = new Vector3(
        	0, 
        	Mathf.Sin(deg * Mathf.Deg2Rad) * L,
        	0);
        this.takos[idx].rigidbody.MovePosition(origin[idx] + v);
    }

    public IEnumerator StopMove() {
    	this.isMove = false;
    	yield return new WaitForSeconds(1.0f);
    	this.isMove = true;
    }

    public void FixedUpdate(){
        if (GameManager.cmode!=gmode.Prepare && this.isMove) {
	        this.deg += 1.5f;
	        this.setTalteniaPosition();
	        if (this.deg >= 180) {
	        	this.deg = 0;
	        	this.takos[this.idx].rigidbody.MovePosition(origin[this.idx]);
				SetTakoIndex();
			    StartCoroutine(StopMove());
	        }
	    }
    }
}
