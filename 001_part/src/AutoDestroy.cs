/*
 * Counts time down each frame and destroys this game object once it falls below zero.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour {
	public float time;

	public void  Update (){
		time -= Time.deltaTime;
		if(time < 0)
			Destroy(gameObject);
	} 
}
