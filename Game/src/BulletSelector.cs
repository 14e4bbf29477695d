/*
 * Picks bullet prefabs at random, weighted by prob. Init checks the arrays, applies any saved
 * favourites, then loads each name from Resources. GetBullet then draws from the loaded prefabs.
 */
using UnityEngine;

public class BulletSelector : MonoBehaviour
{
	[SerializeField]
	private string[] _piyos;
	private GameObject[] piyos;
	[SerializeField]
	private int[] prob;
	[SerializeField]
	private bool isMyPiyos;
	
	public void DataCheck()
	{
		// A length mismatch is only logged. Init goes on anyway.
		if(_piyos.Length != prob.Length)
			Debug.LogError(name + ":_piyos length != prob length");
	}
	
	// Use this for initialization
	public void Init ()
	{
		DataCheck();
				
		int i;

		// The favourites must overwrite _piyos before the prefab array is sized and loaded from
		// it.
		if(isMyPiyos)
			SetMyTaltenia();
		
		piyos = new GameObject[_piyos.Length];
		for(i=0; i<_piyos.Length; i++)
		{
			piyos[i] = (GameObject)Resources.Load("TalteniaGame/" + _piyos[i]);
			if(!piyos[i])
				Debug.LogError(name +"->"+ _piyos[i] + " not exits!!");
		}
	}
	
	public GameObject GetBullet ()
	{
		int i;
		int sum=0;
		for(i=0;i<prob.Length; i++)
			sum += prob[i];
		
		// The integer Random.Range leaves out its upper bound, so rnd lies in 1..sum.
		int rnd = Random.Range(1, 1+sum);
		
		sum = 0;
		for(i=0;i<prob.Length; i++)
		{
			sum += prob[i];
			if(sum > rnd)
				return piyos[i];
		}
		
		return piyos[0];
	}
	
	public void SetMyTaltenia()
	{
		int i;
		MyPiyos[] _mp = MyItemSettings.myPiyos;
		// Writes _piyos by index, so _piyos must be at least as long as myPiyos.
		for(i=0; i<_mp.Length; i++)
		{
			if(_mp[i].groupName != string.Empty && _mp[i].prefabName != string.Empty)
				_piyos[i] = _mp[i].groupName + "/" +	_mp[i].prefabName;
			else
				_piyos[i] = "Normal/nomayu";
		}
	}
}
