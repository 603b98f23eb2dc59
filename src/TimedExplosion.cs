/*
 * After time seconds from Awake, spawns the explosion prefab here and destroys this object after 1
 * s for Wreckage, 3 s for ShipWreckage, otherwise at once.
 */
using UnityEngine;

public class TimedExplosion : MonoBehaviour {
	
	public GameObject explosion;
	public float time;
	
	void Awake(){
		Invoke("Explode", time);
	}
	
	void Explode(){
		if(explosion){
			Instantiate(explosion, transform.position, Quaternion.identity);
				if(this.gameObject.tag == "Wreckage"){
					Destroy(gameObject, 1);
				}
				else if(this.gameObject.tag == "ShipWreckage"){
					Destroy(gameObject, 3);
				}
				else{
					Destroy(gameObject);
				}
		}
	}
}
