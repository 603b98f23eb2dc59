/*
 * Works out a missile lock from trigger contacts on this object. LockonProcedure takes the
 * collider closest to the gun's forward direction inside lockonFOV and confirms line of sight with
 * a raycast. Enemies get a red marker and become gunManager's target, while friends and enemies
 * named _Defend get a green marker and no target. LateUpdate refreshes angle and distance each
 * frame and clears the lock once the target leaves the cone or is gone. OnGUI draws the reticle,
 * marker and distance, and the static target is read by other scripts.
 */
using UnityEngine;

public class MissileLock : MonoBehaviour {

	private const float meterToFt = 3.28084f;
	
	public GunManager gunManager;
	public Texture2D reticle, lockonRed, lockonGreen;
	public LayerMask mask;
	
	//properties
	public float lockOnTime; //time after target is out of reticle that lock is lost	
	public static GameObject target; //dont draw arrow with target if target is no longer in reticle.
	private Vector3 startingLocalPos;
	private Transform myTransform;
		
	private Rect reticleRct, lockonRct, distanceRct;
	private int distanceDisplay;
	
	/// <summary>
	/// 99999 means no target; OnGUI hides the distance label while it holds this value.
	/// </summary>
	private float distanceToTarget = 99999; //used as a flag
	/// <summary>
	/// Vector3.Angle returns at most 180, so 360 lets the first contact pass the
	/// angle&lt;angleToTarget test. After ClearLockon the value becomes lockonFOV, which still
	/// exceeds any angle inside the cone.
	/// </summary>
	private float angleToTarget = 360; //used as a flag;
	private float lockonFOV;
	
	private float canSeeObjNextTime;
	
	//flags
	private bool isLocked = false;
	private bool drawLockonRed = false;
	private bool drawLockonGreen = false;
	
	void Start() {
		if(gunManager==null) {
			Debug.Log("Missing Gun Manager");
		}
		
		myTransform=GetComponent<Transform>();
		startingLocalPos=myTransform.localPosition;
		
		// A sixth of the main camera's vertical field of view, so a 60° view gives a 10° lock
		// cone.
		lockonFOV=Camera.main.fov/6.0f;
		
		//get position for reticle/lockon GUIs
		float reticleScale = Screen.width*0.1f;
		float reticleX = Screen.width*0.5f-reticleScale*0.5f;
		float reticleY = Screen.height*0.5f-reticleScale*0.5f;
		reticleRct=new Rect(reticleX, reticleY, reticleScale, reticleScale);
		
		float lockonScale = Screen.width*0.13f;
		float lockonX = Screen.width*0.5f-lockonScale*0.5f;
		float lockonY = Screen.height*0.5f-lockonScale*0.5f;
		lockonRct=new Rect(lockonX, lockonY, lockonScale, lockonScale);		
		
		float distanceX=lockonRct.xMin+lockonScale*0.25f;
		float distanceY=lockonRct.yMin-MenuManager.fontSize;
		float distanceWidth=Screen.width;
		float distanceHeight=MenuManager.fontSize*1.25f;
		distanceRct= new Rect(distanceX, distanceY, distanceWidth, distanceHeight);
	}
	
	void LateUpdate() {
		if(CoCGameState.gameState == CoCGameState.GameState.gPause || gunManager==null) {
			drawLockonRed=false;
			drawLockonGreen=false;
			return;
		}
		myTransform.localPosition=startingLocalPos;//this establishes reticles orientation		
		
		if(target!=null) {
			//optimize: could just look at IFF script as tags are a little slow
			angleToTarget=Vector3.Angle(target.transform.position-gunManager.transform.position, gunManager.transform.forward);
			distanceToTarget=Vector3.Distance(target.transform.position, gunManager.transform.position);
			
			float unitFactor = MenuManager.metric ? 1.0f : meterToFt;
			// Adding 0.5 before the int cast rounds to the nearest whole unit: 100 m gives 328.084
			// ft, then 328.584, then 328.
			distanceDisplay=(int)(distanceToTarget*unitFactor+0.5f);
		}
		
		// Clears when a red lock's target has become null, when the target drifts outside the
		// cone, or when no marker is drawn at all.
		if((target==null && drawLockonRed) || angleToTarget>lockonFOV ||
			(!drawLockonRed && !drawLockonGreen)) {
			ClearLockon();
		}
	}
	
	
	void OnGUI() {
		if(CoCGameState.gameState == CoCGameState.GameState.gPause) {
			return;
		}
		
		GUI.contentColor=Color.black;		
		GUI.DrawTexture(reticleRct, reticle);
				
		if(drawLockonRed) {
			GUI.DrawTexture(lockonRct, lockonRed);
		}
		else if(drawLockonGreen) {
			GUI.DrawTexture(lockonRct, lockonGreen);
		}
		
		
		if(distanceToTarget!=99999) {
			GUI.Label(distanceRct, ""+distanceDisplay);
		}

	} //end GUI

	private void UnLockReticle() {
		if(!isLocked) {
			ClearLockon();
		}
	}
	
	private void ClearLockon() {
		isLocked=false;
		drawLockonRed=false;
		drawLockonGreen=false;
		target=null;
		distanceToTarget=99999;
		angleToTarget=lockonFOV;
		gunManager.setTarget(null);
	}
	
	private void OnTriggerEnter(Collider other) {
		LockonProcedure(other);
	}
	
	private void OnTriggerStay(Collider other) {
		LockonProcedure(other);
	}
	
	private void LockonProcedure(Collider other) {
		if(CameraCustom.camView==CamView.rear) {
			ClearLockon();
			return;
		}
		// Refreshes the current target's angle so that a new collider replaces it only if it sits
		// nearer the centre of the cone.
		if(target) {
		distanceToTarget=Vector3.Distance(target.transform.position, gunManager.transform.position);
		angleToTarget=Vector3.Angle(target.transform.position-gunManager.transform.position, gunManager.transform.forward);
		}
		
		
		float distance=Vector3.Distance(other.transform.position, gunManager.transform.position);
		float angle=Vector3.Angle(other.transform.position-gunManager.transform.position, gunManager.transform.forward);
		
		if(angle>lockonFOV) {
			return;
		}

		if(angle<angleToTarget && CanSeeObject(other.transform, distance)) {
			if(other.tag=="Enemy") {				
				if(other.name!="_Defend") {
					isLocked=true;
					drawLockonRed=true;
					drawLockonGreen=false;
					target=other.gameObject;
					distanceToTarget=distance;
					gunManager.setTarget(target);
				}
				else {
					isLocked=false;
					drawLockonRed=false;
					drawLockonGreen=true;
					target=null;
					distanceToTarget=99999;
					gunManager.setTarget(null);
				}
			}
			else {
				if(other.tag=="Friend") {
					isLocked=false;
					drawLockonRed=false;
					drawLockonGreen=true;
					target=null;
					distanceToTarget=99999;
					gunManager.setTarget(null);
				}
			}
		}
	}
	
	private bool CanSeeObject(Transform obj, float objDistance) {
		bool hit=false;
		
		// Raycasts at most once per 0.2 s, and calls in between return false, so a candidate is
		// only taken on a frame where the check runs.
		if(Time.time>=canSeeObjNextTime) {
			canSeeObjNextTime=Time.time+0.2f;
			
			Vector3 dir=obj.position - gunManager.transform.position;
			dir.Normalize();
			
			Ray ray = new Ray(gunManager.transform.position, dir);
			RaycastHit outHit=new RaycastHit();
			
			if(Physics.Raycast(ray, out outHit, objDistance, mask)) {
				// The view counts as clear only if the first collider hit within the mask and
				// distance is the object itself.
				if(outHit.transform.GetInstanceID()==obj.GetInstanceID()) {
					hit=true;				
				}
				
				if(Application.platform==RuntimePlatform.OSXEditor || Application.platform==RuntimePlatform.WindowsEditor) {
					Color lineColor = hit ? Color.green : Color.red;
					Debug.DrawLine(gunManager.transform.position, obj.position, lineColor, 0.2f);
				}
			}
		}
		return hit;
	}
	
	
	private void OnTriggerExit(Collider other) {
		if(other.tag=="Enemy") {
			isLocked=false;
			// Clearing waits lockOnTime seconds, and UnLockReticle then clears only if no new lock
			// has set isLocked again in the meantime.
			Invoke("UnLockReticle", lockOnTime);
		}
		else if(other.tag=="Friend" && !isLocked) {
			drawLockonGreen=false;
			target=null;
			gunManager.setTarget(null);
		}
	}
	
	
}// end class
