/*
 * Reset returns the lid to the origin, unrotated and shown; MoveStart tweens it away over 0.6 s,
 * and TweenEnd, the callback named there, hides it.
 */
using UnityEngine;

public class OpenFuta : MonoBehaviour {
    public virtual void Reset()
    {
		gameObject.transform.position= new Vector3(0,0,0);
		gameObject.transform.rotation=Quaternion.identity;
		gameObject.SetActive(true);
    }
    public virtual void MoveStart()
    {
		Comm.Tween(gameObject,new Vector3(1.5f,2f,0f),new Vector3(0,0,-45),0.6f,gameObject,"TweenEnd");
    }
    public virtual void TweenEnd()
    {
		gameObject.SetActive(false);
    }
}
