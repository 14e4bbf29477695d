/*
 * Parts two cakes along z: Go waits 0.6 s, plays Gear and tweens cake1 toward z -0.23 and cake2
 * toward z 0.23 together over 0.5 s, while Reset puts both back where Start found them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Movecake : MonoBehaviour
{
	[SerializeField] GameObject cake1;
	[SerializeField] GameObject cake2;

	private Vector3 st_p1 = new Vector3();
	private Vector3 st_p2 = new Vector3();

	public void Start()
	{
		this.st_p1 = cake1.transform.position;
		this.st_p2 = cake2.transform.position;
	}

	public void Reset()
	{
		cake1.transform.position = st_p1;
		cake2.transform.position = st_p2;
	}

	public void Move() {
		StartCoroutine(Go());
	}


	public IEnumerator Go()
	{
		yield return new WaitForSeconds(0.6f);
		Comm.PlaySound("Gear");
		Comm.TweenPosition(cake1, new Vector3(0,0,-0.23f), 0.5f);
		Comm.TweenPosition(cake2, new Vector3(0,0,0.23f), 0.5f);

	}

}
