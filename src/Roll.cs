/*
 * Banks an air unit toward its target. Every 2 seconds, a short ray from the nose toward
 * parent.targetVect picks a roll state from the name of the side collider it hits. Each LateUpdate
 * then rolls the transform toward that state, within maxRoll. In Awake it registers itself as
 * parent.roll and derives its roll rate from the parent's turn rate.
 */
using UnityEngine;

public class Roll : MonoBehaviour {

	public RollState rollState = RollState.levelOut;
	public float maxRoll;
	public Transform nose;
	public AirUnitAI parent;

	private float eulerZ;
	private float rollRate = 40;
	private Transform myTransform;
	private int hitsOnBottom;
	private const int botHitsTilLevelOut = 2;

	void Awake() {
		if(parent != null) {
			rollRate = parent.turnRate*2;
			parent.roll = this;
		}
		myTransform = gameObject.GetComponent<Transform>();
		InvokeRepeating("whatSideIsTargetOn", 0, 2);
	}

	void LateUpdate () {
		// Maps the 0–360 angle to a signed roll with the sign flipped: z 30 gives -30, and z 330
		// gives 30.
		if(myTransform.localEulerAngles.z <= 180) {
			eulerZ = myTransform.localEulerAngles.z * -1;
		}
		else if(myTransform.localEulerAngles.z > 180) {
			eulerZ = Mathf.Abs(myTransform.localEulerAngles.z - 360);
		}

		applyRoll();
	}

	void whatSideIsTargetOn() {
		Vector3 transformToRay = parent.targetVect - nose.position;
		Ray rayToTarget = new Ray(nose.position, transformToRay);
		RaycastHit info;
		// Only colliders on layer 17 within 15 units count.
		int sideLayerMask = 1<<17;
		
		if(Physics.Raycast(rayToTarget, out info, 15.0f, sideLayerMask)) {

			switch(info.collider.name) {
				case "LeftSide":
					rollState = RollState.left;
					hitsOnBottom = 0;
					break;
				case "RightSide":
					rollState = RollState.right;
					hitsOnBottom = 0;
					break;
				case "FrontSide":
					hitsOnBottom = 0;
					rollState = RollState.levelOut;
					break;
				case "TopSide":
					hitsOnBottom = 0;
					rollState = RollState.none;
					break;
				case "BottomSide":
					// The bottom side must be hit on two checks in a row, 4 seconds in all, before
					// levelling; any other side resets the count.
					hitsOnBottom++;
					if(hitsOnBottom >= botHitsTilLevelOut) {
						rollState = RollState.levelOut;
					}
					break;
				default:
					break;
			}

		}
	}

	void applyRoll() {
		switch(rollState) {
			case RollState.left:
				if(eulerZ > -maxRoll) {
					myTransform.Rotate(0,0,rollRate*Time.deltaTime, Space.Self);
				}
				break;
			case RollState.right:
				if(eulerZ < maxRoll) {
					myTransform.Rotate(0,0,-rollRate*Time.deltaTime, Space.Self);
				}
				break;
			case RollState.levelOut:
				Quaternion newRotation = myTransform.localRotation;
				// Slerps by Time.deltaTime per frame toward the rotation with its z component
				// cleared, so levelling is gradual.
				newRotation.z = 0;
				myTransform.localRotation = Quaternion.Slerp(myTransform.localRotation, newRotation, Time.deltaTime);
				break;
			case RollState.none:
				break;
		}
	}

}
