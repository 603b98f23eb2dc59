/*
 * Drives one ring in a ring course. Each frame it turns to face the object named Player. When a
 * collider tagged Player enters it, it reports to its ringSpawner and destroys itself. A spawner
 * calls UpNext to make a ring the current target, which swaps its texture, enables its collider
 * and turns on the off-screen arrows drawn in OnGUI.
 */
using UnityEngine;

public class RingBehaviour : MonoBehaviour {

	public RingSpawner ringSpawner;
	public Texture	currentTexture,
					leftTexture,
					rightTexture,
					upTexture,
					downTexture;
	private bool isCurrent = false;
	private Camera cam;
	private GameObject player;

	void Awake() {
		cam = Camera.main;
		player = GameObject.Find("Player");
	}

	void Update() {

		if(player) {
			Vector3 vectToPlayer = player.transform.position - transform.position;
			// A step of 2 radians per frame turns the ring most or all of the way toward the
			// player in one frame.
			transform.forward = Vector3.RotateTowards(transform.forward, vectToPlayer, 2, 0);
		}

	}

	void OnGUI() {
		if(isCurrent) {
			// Viewport x and y run from 0 to 1 across the screen, and z is positive in front of
			// the camera. Arrows are drawn only while no camera renders the ring. At 1920x1080 the
			// left arrow sits at (480, 432) and is 96 by 72 pixels.
			Vector3 screenPos = cam.WorldToViewportPoint(transform.position);
			if(!renderer.isVisible) {
				if(screenPos.z > 0) {
					if(screenPos.x < 0.5) {
						GUI.DrawTexture(new Rect((Screen.width/4),(2*Screen.height/5), Screen.width/20, Screen.height/15), leftTexture);
					}
					else if(screenPos.x >= 0.5) {
						GUI.DrawTexture(new Rect((3*Screen.width/4),(2*Screen.height/5), Screen.width/20, Screen.height/15), rightTexture);
					}
					
					if(screenPos.y < 0) {
						GUI.DrawTexture(new Rect((24*Screen.width/50), (5*Screen.height/7), Screen.width/20, Screen.height/15), downTexture);
					}
					else if(screenPos.y > 1) {
						GUI.DrawTexture(new Rect((24*Screen.width/50), (1*Screen.height/5), Screen.width/20, Screen.height/15), upTexture);
					}
				}
				else {
					// Behind the camera the projected point is mirrored, so the left/right and
					// up/down arrows are swapped compared with the branch above.
					if(screenPos.x > 0.5) {
						GUI.DrawTexture(new Rect((Screen.width/4),(2*Screen.height/5), Screen.width/20, Screen.height/15), leftTexture);
					}
					else if(screenPos.x <= 0.5) {
						GUI.DrawTexture(new Rect((3*Screen.width/4),(2*Screen.height/5), Screen.width/20, Screen.height/15), rightTexture);
					}
					
					if(screenPos.y < 0) {
						GUI.DrawTexture(new Rect((24*Screen.width/50), (1*Screen.height/5), Screen.width/20, Screen.height/15), upTexture);
					}
					else if(screenPos.y > 1) {
						GUI.DrawTexture(new Rect((24*Screen.width/50), (5*Screen.height/7), Screen.width/20, Screen.height/15), downTexture);
					}
				}
			}

		}
	}

	void OnTriggerEnter(Collider collider) {

		if(collider.tag == "Player") {
			ringSpawner.RingHit();
			Destroy(gameObject);
		}

	}

	public void UpNext() {
		gameObject.renderer.material.mainTexture = currentTexture;
		collider.enabled = true;
		isCurrent = true;
	}

}
