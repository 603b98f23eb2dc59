using UnityEngine;

/// <summary>
/// Flies the player aircraft: input, barrel rolls, auto-levelling, auto-aim, gravity at low speed
/// and arena limits.
/// </summary>
public class MoveAirplane : MonoBehaviour {
	public static Animation animation;
	public AudioClip flightSound;
	public AudioClip BulletHit;
	
	private Transform myTransform;
	private HealthBehaviour hb;
	public static Vector3 accelCalibrated;
	private Vector3 eulerAngles;
	
	
	//Flags
	private bool okToRoll;//oktoRoll - wait until user swipes before calc'ing barrel roll
	//flight flags calc'ing from input in Update to be applied in LateUpdate 
	private float pitch=0;
	private float yaw=0;
	

	//calculated vars needed in FixedUpdate that dependend on input	
	private float rightLeftSoft;
	private float rightLeftSoftAbs;		
	private float diveBlocker;
	
	private float oldMouseX = 0;
	
	private enum RollState {
		right=0,
		left=1,
		none=2
	};
	
	private RollState rollState=RollState.none;
	private float curRollTransTime=0.0f;
	
	//Properties	
	public float turnRate=120.0f;
	public float Boundary = 7500.0f;
	public float MaxAltitude=2500.0f;

	private float autoAimTurnRate;
	
	private float dragDistance=10.0f;//how far user swipes or mouses before qualifes as real input to assure its not random cause its so easy. (0.02*Screen.width).
	private float rollTranslateTime=1.2f;
	
	public static float boundary=7500.0f;
	public static float maxAltitude=2500.0f;
	
	//for one Audio clip solution
	private static AudioClip bulletHit;
	private static AudioSource Audio;
	private bool soundPlaying;
	private void Awake() {
		myTransform=GetComponent<Transform>();
		hb=GetComponent<HealthBehaviour>();
		Audio = (AudioSource)GetComponent("AudioSource");
		// The tilt at startup is the neutral pose that device tilt input is measured against.
		accelCalibrated=Input.acceleration;
		bulletHit=BulletHit;
		
		// Deg2Rad converts degrees to radians, so 120 deg/s becomes about 0.209 rad/s for
		// RotateTowards.
		autoAimTurnRate=Mathf.Deg2Rad*turnRate*0.1f;//rotate in a smaller 10% time frame than regulat turnrate during auto aim
		
		boundary=Boundary;
		maxAltitude=MaxAltitude;
		
		// Starting then pausing the clip leaves the source ready for Audio.Play to resume once
		// unpaused.
		Audio.PlayOneShot(flightSound);
		Audio.Pause();
		
		// The clip is retriggered every half its length so the engine sound overlaps without a
		// gap.
		InvokeRepeating("FlightSound", flightSound.length/2.0f, flightSound.length/2.0f);
		
	}	
	//--------------------------------------------------------------------------------------
	void Update () {	
		//calc / update /  input and input dependent filters
		if(CoCGameState.gameState==CoCGameState.GameState.gPause) {
			Audio.Pause();
			soundPlaying=false;
			return;
		}
		else if(!soundPlaying) {
			Audio.Play();
			soundPlaying=true;
		}

	
		//move
		myTransform.Translate(Vector3.forward*Throttle.speed*Time.deltaTime);
		//optimize: getter doesnt allow +=
		eulerAngles=myTransform.eulerAngles; //getter allows angle to go negative

		
		//Update flight flags based off input
		UpdateInput();
		//flight: apply updated flags to flyheight & pitch & yaw
		RotatePlane();
		
		// A new roll can start only when airborne and no roll is running.
		if(!LandingSensor.isLanded && rollState==RollState.none && (animation!=null)) {
			BarrelRollInput();
		}
		
		//update roll flags
		if(rollState!=RollState.none) {
			ApplyBarrelRoll();
		}
		
		//flags: get soft right/left for auto leveling use and update diveblocker
		CalcRightLeftSoft();
		CalcDiveBlocker();
		
		//flight: update flight dependet on flags
		AutoLevelRoll();		
		
		UpdateGravity();
		
		LimitPlayfield();
		
	}
	//------------------------------------
	private void LateUpdate() {
		//aim - autoAim if desired, stabilize at low speeds
		if(MenuManager.aimAssist && MissileLock.target!=null) {
			// Skips auto-aim when pitch is near straight up or down, where the Euler angles become
			// unstable.
			if( !((eulerAngles.x>265.0f && eulerAngles.x<275.0f) || (eulerAngles.x>85.0f && eulerAngles.x<95.0f)) ) {
				AutoAim();
			}
		}		
		
		
		// Below uplift speed and not high, pitch and roll are blended toward zero.
		if(Throttle.speed<Throttle.upliftSpeed && AltiCompass.distToGround!=DistToGround.high) {//not flying low or high
			
			// Zeroing the quaternion's x and z gives an unnormalized target; Lerp normalizes the
			// result.
			Quaternion rotX=myTransform.rotation;//x is up/down, y is heading, z is right left
			
			rotX.x=0;
			rotX.z=0;
			
			myTransform.rotation=Quaternion.Lerp(myTransform.rotation, rotX, Time.deltaTime);
		}
		//stabilize eulerclamp if moving slowly and flying high
		else if(Throttle.speed<Throttle.landingSpeed && !LandingSensor.isLanded && AltiCompass.distToGround==DistToGround.high) {
			if( (eulerAngles.x>265.0f && eulerAngles.x<275.0f) || (eulerAngles.x>85.0f && eulerAngles.x<95.0f) ) {
				return;
			}	
			myTransform.forward=Vector3.RotateTowards(myTransform.forward, Vector3.down,
				autoAimTurnRate*Time.deltaTime, 0.0f); //nose down faster because we want a nice landing
		}		
	}// end LateUpdate()
	
	//---------------------------------------------------------------------------------------
	private void UpdateInput() {
		if(Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android) {
			//this info fills flags checked in buildflags.  end result is this->lookup flags in main loop
			
			pitch=-Input.acceleration.z-Mathf.Abs(accelCalibrated.z);
			//pitch up +, pith down -
			
			yaw=-Input.acceleration.y+accelCalibrated.y;
			//yaw right -, yaw left +	
		}
		else {
			pitch=Input.GetAxis("Vertical")*0.5f;
			yaw=Input.GetAxis("Horizontal")*0.5f;
			
			float scrollZ=Input.GetAxis("Mouse ScrollWheel");
			if(scrollZ!=0.0f) {
				Throttle.throttleBarPos+=scrollZ*4f;
			}

		} //end else: keyboard or mouse
		
		// The rear camera mirrors the view, so both axes are inverted to match what the player
		// sees.
		if(CameraCustom.camView==CamView.rear) {
			yaw*=-1;
			pitch*=-1;
		}
		
	}
	//-------------------------------------
	private void RotatePlane() {

		if(!LandingSensor.isLanded) {			
			//flight: apply updated flags to flyheight & pitch & yaw
			myTransform.Rotate(pitch*turnRate*Time.deltaTime, 0, 0); //pitch based on up/down
			myTransform.Rotate(0, yaw*turnRate*Time.deltaTime, 0); //heading base of yaw	
			// Bank is reduced as auto-levelling (rightLeftSoftAbs) and diveBlocker grow.
			myTransform.Rotate(0, 0, yaw*turnRate*2*(1-rightLeftSoftAbs-diveBlocker)*-1*Time.deltaTime); //tilt in flight
		}
		else {//landed
			if(Throttle.speed>Throttle.takeOffSpeed) {
				myTransform.Rotate(-turnRate*0.1f*Time.deltaTime, 0, 0);
			}
			else if(Throttle.speed>Throttle.landingSpeed) {//taxiing: tilt wont do anything anyway 
				myTransform.Rotate(0, yaw*turnRate*0.5f*Time.deltaTime, 0, Space.World);//turn at 1/2 speed
			}
			
		}
		
	}
	//----------------------------------
	private void BarrelRollInput() {
		//check input fro barrel roll
		if(Input.GetMouseButtonDown(0)) {
			//verify screen is touched within eligle center area of 33% of screen width
			if(Input.mousePosition.x>(Screen.width*0.33f) && Input.mousePosition.x<(Screen.width*0.66f))  {
				oldMouseX=Input.mousePosition.x;
				okToRoll=true;
			}
			else {
				okToRoll=false;
			}
		}

		else if(Input.GetMouseButtonUp(0)) { //roll depending on whether oldMouseX is left or right of this touch.
			if(!okToRoll) {				
				return;
			}
			
			float deltaX=Input.mousePosition.x-oldMouseX;
			
			if((deltaX>0 && CameraCustom.camView==CamView.front)||(deltaX<0 && CameraCustom.camView==CamView.rear)){
				// A right roll needs the current bank above 270 degrees; a left roll needs it
				// below 90.
				if(eulerAngles.z>270.0f && (Mathf.Abs(deltaX)/Screen.width)*100>dragDistance) {
					animation.Play("rollRight");
					rollState=RollState.right;
				}				
			}
			else if((deltaX<0 && CameraCustom.camView==CamView.front)||(deltaX>0 && CameraCustom.camView==CamView.rear)){
				if(eulerAngles.z<90.0f && (Mathf.Abs(deltaX)/Screen.width)*100>dragDistance) {
					animation.Play("rollLeft");
					rollState=RollState.left;//flight & input get added seperately
				}				
			}
		}
	}
	//-----------------------
	private void ApplyBarrelRoll() {
		
		if(rollState==RollState.right) {
			// Slides sideways at 200 units/s for rollTranslateTime, about 240 units per roll.
			myTransform.Translate(200.0f*Time.deltaTime, 0, 0, Space.Self); //note space self
			
			curRollTransTime+=Time.deltaTime;
			if(curRollTransTime>=rollTranslateTime) {
				curRollTransTime=0.0f;				
				rollState=RollState.none;
			}
		}
		else if(rollState==RollState.left) {
			myTransform.Translate(-200.0f*Time.deltaTime, 0, 0, Space.Self);//note space self
			
			curRollTransTime+=Time.deltaTime;
			if(curRollTransTime>=rollTranslateTime) {
				curRollTransTime=0.0f;
				rollState=RollState.none;
			}
		}
		
		// Ends the roll early when the animation reports idle.
		if(animation!=null && animation.name=="idle") {
			curRollTransTime=0.0f;
			rollState=RollState.none;
		}
		
	}	
	//----------------------------------------
	private void CalcRightLeftSoft() {
		//anytime in adjusting state
		if(eulerAngles.z>0 && eulerAngles.z<90) {			
			// Bank of 45 degrees gives -0.99; at 270+ degrees, 7.92 - z*0.022 gives 0 at 360 and
			// 1.98 at 270 before clamping.
			rightLeftSoft=(float)( (eulerAngles.z*2.2/100)*-1);//auto adjust up to 90 until up side down
		}
		if(eulerAngles.z>270) {
			rightLeftSoft=(float)(7.92 - eulerAngles.z*2.2/100);//auto adjust between 270 and 360
		}
		
		//clamp to 1-(-1) range
		if(rightLeftSoft>1) {
			rightLeftSoft=1.0f;
		}
		if(rightLeftSoft<-1) {
			rightLeftSoft=-1.0f;
		} 
		
		//end of soft takeover - leave precise natural control
		if(rightLeftSoft>-0.01 && rightLeftSoft<0.01) {
			rightLeftSoft=0;
		}
	}
	//----------------------------
	private void CalcDiveBlocker() {
		//slow down diving for correct auto leveling at low roll angles
		if(eulerAngles.x<90) { //auto adjust up to 90 until up side down
			if(eulerAngles.x<1.0f) {
				eulerAngles.x=0;
			}
			
			// Any positive result becomes -0.2, which adds 0.2 to the bank factor in RotatePlane.
			diveBlocker=eulerAngles.x/200.0f;
			//clamp
			if(diveBlocker>0) {
				diveBlocker=-0.2f;
			}
		}
		else {
			diveBlocker=0;
		}
	}
	//------------------------
	private void AutoLevelRoll() {
		rightLeftSoftAbs=Mathf.Abs(rightLeftSoft);
		
		//auto adjust
		if(eulerAngles.z<180 || pitch>0) {
			myTransform.Rotate(0, 0, rightLeftSoft*Time.deltaTime*turnRate); 
		}
		if(eulerAngles.z>=180 || pitch<=0) {
			myTransform.Rotate(0, 0, rightLeftSoft*Time.deltaTime*turnRate);
			
		}

		//rudder speed at 1/2 to 1/4 turn speed depending on velocity = speed down/up side or low part inside loop
		if(eulerAngles.z<135 || pitch<0) {
			myTransform.Rotate(0, 0, rightLeftSoftAbs*Time.deltaTime*-1*100);
		}
		if(eulerAngles.z>225 || pitch>0) {
			myTransform.Rotate(0, 0, rightLeftSoftAbs*Time.deltaTime*100);
			
		}		
	}
	//------------------------------------
	private void UpdateGravity() {
		// Gravity and free movement apply only when airborne below uplift speed; otherwise the
		// body is fully frozen.
		rigidbody.useGravity=false;
		rigidbody.constraints=RigidbodyConstraints.FreezeRotation |
			RigidbodyConstraints.FreezePosition;

		if(!LandingSensor.isLanded && Throttle.speed<Throttle.upliftSpeed) {
			rigidbody.useGravity=true;
			rigidbody.constraints=RigidbodyConstraints.FreezeRotation;
		}
	}
	//-------------------------
	private void LimitPlayfield() {
		bool flyBack=false;
		
		//limit playfield two ways		
		//1) nose down
		if(myTransform.position.y>maxAltitude) {
			//hold position
			Vector3 newPos=myTransform.position;
			// Above maxAltitude the height is clamped and the nose turned down at 110% of the turn
			// rate.
			newPos.y=maxAltitude;
			
			//increase autopilot's pitch down rate
			float amt= Mathf.Deg2Rad*turnRate*1.1f *Time.deltaTime; //natural to the plane
			
			//horizonize
			myTransform.forward=Vector3.RotateTowards(myTransform.forward, Vector3.down, amt, 0.0f);
			
			myTransform.position=newPos;
		}
		
		//2) force a u-turn
		else if(myTransform.position.x>=boundary || myTransform.position.x<=-boundary || 
			myTransform.position.z>=boundary || myTransform.position.z<=-boundary) {	
			flyBack=true;//this will stop threshold vibration
		}
		
		if(flyBack) {
			//increase autoturn to come back
			Vector3 target=myTransform.forward;
			// Points toward the world vertical axis at the current height, turning the aircraft
			// back toward the centre.
			Vector3 v=new Vector3(0.0f, myTransform.position.y, 0.0f)-myTransform.position;
			v.Normalize();
			
			float amt=Mathf.Deg2Rad*turnRate*1.1f*Time.deltaTime; //increase turn rate (try 1.1), 
			
			target=Vector3.RotateTowards(transform.forward, v, amt, 0.0f);
			// Flattening keeps the turn-back level; the next frame re-evaluates the boundary.
			target.y=0.0f;
			
			myTransform.forward=target;
		}
		
	}//END LIMIT PLAYFIELD
	
	//----------------------------
	private void AutoAim() {
		// Roll is saved and restored so aiming changes heading and pitch without changing bank.
		float curRollAngle=myTransform.localEulerAngles.z;
		
		Vector3 dir=MissileLock.target.transform.position - myTransform.position;
		dir.Normalize();
		
		float amt = autoAimTurnRate  * Time.deltaTime;
		
		myTransform.forward=Vector3.RotateTowards(myTransform.forward, dir, amt, 0.0f);
		
		Vector3 temp=myTransform.localEulerAngles;
		temp.z=curRollAngle;
		
		myTransform.localEulerAngles=temp;
	}
	//------------------------------
	private void FlightSound() {
		if(CoCGameState.gameState!=CoCGameState.GameState.gPause) {
			Audio.PlayOneShot(flightSound);
		}
	}
	//------------------------
	public static void PlayBulletHit() {
		//used by bullets to play audio on demand pnly instead of playing audio continuously
		Audio.PlayOneShot(bulletHit);
	}
	//---------------------------------------------------
	private void OnDestroy() {
		// In survival mode the score is shown and GameOver loaded when the aircraft is destroyed
		// with no health left; a scene change that takes it along leaves both alone.
		if(MenuManager.gameMode==MenuManager.GameMode.survival) {
			EnduranceSpawner es=FindObjectOfType(typeof(EnduranceSpawner)) as EnduranceSpawner;
			if(es!=null && hb!=null && hb.health<=0) {
				es.ShowScore();
				CoCGameState.loadNewLevel("GameOver");
			}
		}
		else if(hb!=null && hb.health<=0) {
			CoCGameState.gameState=CoCGameState.GameState.gGameOver;
			CoCGameState.loadNewLevel("GameOver");
		}
	}
}//CLASS END
