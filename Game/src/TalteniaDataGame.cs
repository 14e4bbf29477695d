/*
 * Gives out a serialized next texture and a stock-button flag. Init does nothing.
 */
using UnityEngine;

public class TalteniaDataGame : MonoBehaviour
{
	[SerializeField]
	private Texture2D next;
	public bool StockButtonDisable;
	
	public Texture2D GetTexture ()
	{
		return next;
	}
	
	public void Init()
	{
	}
}
