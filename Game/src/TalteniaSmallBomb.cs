/*
 * Timed bomb behaviours for falling pieces. Start caches the GameManager found by tag, plays the
 * fuse sound and starts a coroutine. After 2.6 s, if play is still in Game mode, a particle is
 * spawned as a child, the visuals change, the blast sound plays and pieces are pushed; 0.5 s later
 * the GameManager is told through SmallBombTalteniaBombed. The honey variant instead plays a
 * bounce sound, lifts its pot for a few physics steps and destroys itself. Every stage rechecks
 * GameManager.cmode, so leaving Game mode stops the sequence.
 */
using UnityEngine;
using System.Collections;

public class TalteniaSmallBomb: MonoBehaviour {

	[SerializeField]
	private GameObject par;
	
	[SerializeField]
	private GameObject fire;

	/// <summary>
	/// Cached once in Start; StartBombSub reports through this field.
	/// </summary>
	private GameManager gmgr;
	
	public virtual void Start() {
		
		gmgr = GameObject.FindGameObjectWithTag("GameManager").GetComponent("GameManager") as GameManager;
		
		Comm.PlaySound("Fuse");
		
		StartCoroutine(StartBomb()); 
	}

	public virtual IEnumerator StartBomb() {
		yield return new WaitForSeconds (2.6f);

		GameManager gmgr = GameObject.FindGameObjectWithTag("GameManager").GetComponent("GameManager") as GameManager;
		
		// If play has ended during the fuse, nothing happens and SmallBombTalteniaBombed is never
		// called.
		if (GameManager.cmode  == gmode.Game ) {
			
			if(this.gameObject)
			{
				GameObject obj = Instantiate(par,this.gameObject.transform.position,Quaternion.identity) as GameObject;
				// Parenting the particle makes it follow the bomb and go with it when the bomb is
				// destroyed.
				obj.transform.parent = this.gameObject.transform;
			}
			
			if(this.gameObject)
				fire.SetActive(false);
			
			Comm.PlaySound("SmallBomb");	
			
			if(this.gameObject)
				this.gameObject.rigidbody.AddForce(new Vector3(0f,400f,0));
			
			// The 0.5 s delay lets the blast play before the GameManager is told.
			yield return new WaitForSeconds (0.5f);
			yield return StartCoroutine(StartBombSub());
		}
	}
	
	private IEnumerator StartBombSub() {
		// Mode is checked again because play can end during the 0.5 s wait.
		if (GameManager.cmode  == gmode.Game ) gmgr.SmallBombTalteniaBombed (this.gameObject);
		yield break;
	}
}





/// <summary>
/// Same timing as TalteniaSmallBomb. At the blast it swaps grape1 for grape2 and throws grape2's eleven
/// parts.
/// </summary>
public class TalteniaSmallBombBurger: MonoBehaviour {

	[SerializeField]
	private GameObject par;
	
	[SerializeField]
	private GameObject grape1;

	[SerializeField]
	private GameObject grape2;

	private GameManager gmgr;
	
	public virtual void Start() {
		
		gmgr = GameObject.FindGameObjectWithTag("GameManager").GetComponent("GameManager") as GameManager;
		
		Comm.PlaySound("Fuse");
		
		StartCoroutine(StartBomb()); 
	}

	public virtual IEnumerator StartBomb() {
		yield return new WaitForSeconds (2.6f);

		GameManager gmgr = GameObject.FindGameObjectWithTag("GameManager").GetComponent("GameManager") as GameManager;
		
		if (GameManager.cmode  == gmode.Game ) {
			
			if(this.gameObject)
			{
				GameObject obj = Instantiate(par,this.gameObject.transform.position,Quaternion.identity) as GameObject;
				obj.transform.parent = this.gameObject.transform;
			}
			
			// Each swap is guarded on its own, so a missing grape1 or grape2 skips only its step,
			// and BombGrape runs only when grape2 is set.
			if(this.gameObject && grape1)
				grape1.SetActive(false);

			if(this.gameObject && grape2)
				grape2.SetActive(true);

			Comm.PlaySound("SmallBomb");	
			
			if(this.gameObject && grape2)
				BombGrape();
			
			yield return new WaitForSeconds (0.5f);
			yield return StartCoroutine(StartBombSub());
		}
	}
	
	private IEnumerator StartBombSub() {
		if (GameManager.cmode  == gmode.Game ) gmgr.SmallBombTalteniaBombed (this.gameObject);
		yield break;
	}
	
	private void BombGrape(){
		// Children g1 to g11 must all exist: FindChild returns null for a missing one, and reading
		// gameObject then throws before the test below. Each part gets a random integer force per
		// axis from -1000 to 999, since integer Random.Range excludes its maximum.
		GameObject[] parts = new GameObject[11];
		for(int i=0;i<=10;i++){
			parts[i] = grape2.transform.FindChild("g" + (i+1)).gameObject;
			if(parts[i])
				parts[i].rigidbody.AddForce(new Vector3(Random.Range(-1000,1000),Random.Range(-1000,1000),Random.Range(-1000,1000)));
		}
	}
	
}




/// <summary>
/// Same timing as TalteniaSmallBomb. At the blast it swaps burger1 for burger2 and throws parts g1 to
/// g6.
/// </summary>
public class TalteniaSmallBombGrape: MonoBehaviour {

	[SerializeField]
	private GameObject par;
	
	[SerializeField]
	private GameObject burger1;

	[SerializeField]
	private GameObject burger2;

	private GameManager gmgr;
	
	public virtual void Start() {
		
		gmgr = GameObject.FindGameObjectWithTag("GameManager").GetComponent("GameManager") as GameManager;
		
		Comm.PlaySound("Fuse");
		
		StartCoroutine(StartBomb()); 
	}

	public virtual IEnumerator StartBomb() {
		yield return new WaitForSeconds (2.6f);

		GameManager gmgr = GameObject.FindGameObjectWithTag("GameManager").GetComponent("GameManager") as GameManager;
		
		if (GameManager.cmode  == gmode.Game ) {
			
			if(this.gameObject)
			{
				GameObject obj = Instantiate(par,this.gameObject.transform.position,Quaternion.identity) as GameObject;
				obj.transform.parent = this.gameObject.transform;
			}
			
			if(this.gameObject && burger1)
				burger1.SetActive(false);

			if(this.gameObject && burger2)
				burger2.SetActive(true);

			Comm.PlaySound("SmallBomb");	
			
			if(this.gameObject && burger2)
				BombBurger();
			
			yield return new WaitForSeconds (0.5f);
			yield return StartCoroutine(StartBombSub());
		}
	}
	
	private IEnumerator StartBombSub() {
		if (GameManager.cmode  == gmode.Game ) gmgr.SmallBombTalteniaBombed (this.gameObject);
		yield break;
	}
	
	private void BombBurger(){
		GameObject[] parts = new GameObject[11];
		// Only indices 0 to 5 are filled, pushing g1 to g6; the rest of the 11 slots stay null.
		for(int i=0;i<=5;i++){
			parts[i] = burger2.transform.FindChild("g" + (i+1)).gameObject;
			if(parts[i])
				parts[i].rigidbody.AddForce(new Vector3(Random.Range(-1000,1000),Random.Range(-1000,1000),Random.Range(-1000,1000)));
		}
	}
	
}




public class TalteniaSmallBombHoney: MonoBehaviour {

	[SerializeField]
	private GameObject tsubo;
	
	private GameManager gmgr;

	/// <summary>
	/// Step counter: 0 means idle, StartOpen sets it to 1, and FixedUpdate counts it up to 10.
	/// </summary>
	private int cnt;

	public virtual void Start() {
		
		gmgr = GameObject.FindGameObjectWithTag("GameManager").GetComponent("GameManager") as GameManager;
		
		cnt = 0;
		
		StartCoroutine(StartOpen()); 
	}
	
	public virtual IEnumerator StartOpen() {
		yield return new WaitForSeconds (2.6f);
		
		if (GameManager.cmode  == gmode.Game ) {
			
			Comm.PlaySound("Boyon");

			cnt = 1;
		}
	}
	
	public virtual void FixedUpdate() {
		
		// Leaving Game mode freezes the pot where it is, since nothing below runs outside it.
		if (GameManager.cmode  == gmode.Game ) {
			
			// Checked before the move, so the pot rises on counts 1 to 9, nine steps of 0.028 or
			// 0.252 in all, and the object is destroyed on the following physics step.
			if(cnt==10){
				cnt = 0;
				Destroy(this.gameObject);	
			}
			
			if(cnt>0){
				Vector3 vec;

				vec= tsubo.transform.localPosition;
				vec.y += 0.028f;
				tsubo.transform.localPosition = vec;

				cnt++;
			}
		}
	}
	
	
}


 



/// <summary>
/// Same sequence as TalteniaSmallBombGrape. Parts g1 to g6 under burger2 are thrown.
/// </summary>
public class TalteniaSmallBombPiece: MonoBehaviour {

	[SerializeField]
	private GameObject par;
	
	[SerializeField]
	private GameObject burger1;

	[SerializeField]
	private GameObject burger2;

	private GameManager gmgr;
	
	public virtual void Start() {
		
		gmgr = GameObject.FindGameObjectWithTag("GameManager").GetComponent("GameManager") as GameManager;
		
		Comm.PlaySound("Fuse");
		
		StartCoroutine(StartBomb()); 
	}

	public virtual IEnumerator StartBomb() {
		yield return new WaitForSeconds (2.6f);

		GameManager gmgr = GameObject.FindGameObjectWithTag("GameManager").GetComponent("GameManager") as GameManager;
		
		if (GameManager.cmode  == gmode.Game ) {
			
			if(this.gameObject)
			{
				GameObject obj = Instantiate(par,this.gameObject.transform.position,Quaternion.identity) as GameObject;
				obj.transform.parent = this.gameObject.transform;
			}
			
			if(this.gameObject && burger1)
				burger1.SetActive(false);

			if(this.gameObject && burger2)
				burger2.SetActive(true);

			Comm.PlaySound("SmallBomb");	
			
			if(this.gameObject && burger2)
				BombBurger();
			
			yield return new WaitForSeconds (0.5f);
			yield return StartCoroutine(StartBombSub());
		}
	}
	
	private IEnumerator StartBombSub() {
		if (GameManager.cmode  == gmode.Game ) gmgr.SmallBombTalteniaBombed (this.gameObject);
		yield break;
	}
	
	private void BombBurger(){
		GameObject[] parts = new GameObject[11];
		for(int i=0;i<=5;i++){
			// A missing child among g1 to g6 throws on reading gameObject, so all six must exist.
			parts[i] = burger2.transform.FindChild("g" + (i+1)).gameObject;
			if(parts[i])
				parts[i].rigidbody.AddForce(new Vector3(Random.Range(-1000,1000),Random.Range(-1000,1000),Random.Range(-1000,1000)));
		}
	}
	
}





/// <summary>
/// Same timing as TalteniaSmallBomb. At the blast it swaps present1 for present2 and pushes its two
/// halves apart.
/// </summary>
public class TalteniaSmallBombPresent: MonoBehaviour {

	[SerializeField]
	private GameObject par;
	
	[SerializeField]
	private GameObject present1;

	[SerializeField]
	private GameObject present2;

	private GameManager gmgr;
	
	public virtual void Start() {
		
		gmgr = GameObject.FindGameObjectWithTag("GameManager").GetComponent("GameManager") as GameManager;
		
		Comm.PlaySound("Fuse");
		
		StartCoroutine(StartBomb()); 
	}

	public virtual IEnumerator StartBomb() {
		yield return new WaitForSeconds (2.6f);

		GameManager gmgr = GameObject.FindGameObjectWithTag("GameManager").GetComponent("GameManager") as GameManager;
		
		if (GameManager.cmode  == gmode.Game ) {
			
			if(this.gameObject)
			{
				GameObject obj = Instantiate(par,this.gameObject.transform.position,Quaternion.identity) as GameObject;
				obj.transform.parent = this.gameObject.transform;
			}
			
			// present1 is hidden and present2 shown before the push, so the split halves are what
			// fly apart.
			if(this.gameObject && present1)
				present1.SetActive(false);

			if(this.gameObject && present2)
				present2.SetActive(true);

			Comm.PlaySound("SmallBomb");	
			
			if(this.gameObject && present2)
				BombPresent();
			
			yield return new WaitForSeconds (0.5f);
			yield return StartCoroutine(StartBombSub());
		}
	}
	
	private IEnumerator StartBombSub() {
		if (GameManager.cmode  == gmode.Game ) gmgr.SmallBombTalteniaBombed (this.gameObject);
		yield break;
	}
	
	private void BombPresent(){
		// AddRelativeForce pushes along each half's own y axis, with g1 and g2 pushed in opposite
		// directions.
		GameObject obj;
		obj = present2.transform.FindChild("g1").gameObject;
		if(obj) obj.rigidbody.AddRelativeForce(0,Random.Range(-500,-1000),0);

		obj = present2.transform.FindChild("g2").gameObject;
		if(obj) obj.rigidbody.AddRelativeForce(0,Random.Range(500,1000),0);
	}
	
}
