/*
 * Shows a red "Missile Incoming" label and plays a warning sound whenever missileLocked is called.
 * Update re-arms the sound only after soundPauseTime seconds, so repeated calls within that window
 * stay silent while the label still flashes.
 */
using UnityEngine;

public class MissileIncoming : MonoBehaviour {

	public static bool flashHUD = false;
	
	public float soundPauseTime=10.0f;
	public AudioClip notifySound;
	private float curSoundTime = 0.0f;
	private bool soundPlayed = false;
	private int notifyCount = 0;
	
	public float HUDFlashTimeOut = 4.0f;
	
	private Rect missileMsg;
	
	void Awake() {
		flashHUD = false;
		
		float x = Screen.width*0.17f;
		float y = Screen.height-3.5f*(Screen.height/9.0f);
		float width = Screen.width;
		float height =100.0f;
		missileMsg=new Rect(x, y, width, height);
	}
	
	void Update() {
		if(soundPlayed) {
			curSoundTime+=Time.deltaTime;
			if(curSoundTime>=soundPauseTime) {
				soundPlayed=false;
				curSoundTime=0.0f;
			}
		}
	}
	
	public void missileLocked() {
		if(!soundPlayed && audio !=null && notifySound!=null) {
			audio.PlayOneShot(notifySound);
			soundPlayed=true;
		}
		
		// Each call schedules its own DontFlashHUD, so with a 4 s timeout, calls at 0 s and 2 s
		// keep the label on until 6 s.
		++notifyCount;
		flashHUD=true;
		Invoke("DontFlashHUD", HUDFlashTimeOut);
	}
	
	private void DontFlashHUD() {
		--notifyCount;
		if(notifyCount<=0) {
			flashHUD=false;
		}
	}
	
	void OnGUI() {
		if(flashHUD) {
			GUI.contentColor=Color.red;
			GUI.Label(missileMsg, "Missile\nIncoming");
		}
	}
	
}
