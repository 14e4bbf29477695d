/*
 * Runs the pizza round: Awake shuffles the heights, sends Init to each piece's Trigger child and
 * then resets, and Reset zeroes the shared raised count and sends Reset to each trigger.
 */
using UnityEngine;

[System.Serializable]
public class pizzaManager : MonoBehaviour
{
	public static int isUp;
	public GameObject [] piece;
	public float [] _pizzaUpHeight;
	public static float [] pizzaUpHeight;

	public static void shuffle(float [] ary) {
		int len = ary.Length;
		// Each index swaps with one drawn from the whole array, so an element can move more than
		// once, and the array is changed in place.
		for (int i=0; i<len; i++) {
			int r = Random.Range (0 , len); // 交換先
			float tmp = ary[i]; // 交換元をスワップ用の変数にコピー
			ary[i] = ary[r]; // 交換先を交換元にコピー
			ary[r] = tmp; // スワップ用の変数を交換先にコピー
		}
	}

	public void Awake() {
		// Arrays are references, so the static field and _pizzaUpHeight are the same array and the
		// shuffle reorders both; Reset does not reshuffle.
		pizzaUpHeight = this._pizzaUpHeight;
		shuffle(pizzaUpHeight);
		for (int i = 0; i < this.piece.Length; i++) {
			GameObject g = this.piece[i].transform.FindChild("Trigger").gameObject;
			g.SendMessage("Init");
		}
		this.Reset();
	}
	
	public void Reset() {
		isUp = 0;
		for (int i = 0; i < this.piece.Length; i++) {
			GameObject g = this.piece[i].transform.FindChild("Trigger").gameObject;
			g.SendMessage("Reset");
		}
	}
}
