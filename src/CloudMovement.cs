/*
 * Drifts and slowly turns a cloud at random inside a cube around where it starts. Awake builds a
 * box reaching 50 units each way from the starting local position. It then redraws the velocities
 * and yaw rate every 5 seconds, after a first delay of 0 to 4 whole seconds. Update applies them
 * scaled by frame time and clamps the position back into the box.
 */
using UnityEngine;

public class CloudMovement : MonoBehaviour
{	
    Transform myTransform;
    Vector3 minPos;
    Vector3 maxPos;
    float moveX;
    float moveY;
    float moveZ;
    float rotateY;

    /// <summary>
    /// Each velocity component and the yaw rate are drawn between -5 and 5 per second.
    /// </summary>
    float randomValue = 5.0f;
	
	void Awake ()
	{
		myTransform = GetComponent<Transform>();

        float distFromCenter = 50.0f;

        Vector3 center = myTransform.localPosition;
        minPos = new Vector3( center.x - distFromCenter, center.y - distFromCenter, center.z - distFromCenter);
        maxPos = new Vector3(center.x + distFromCenter, center.y + distFromCenter, center.z + distFromCenter);

        InvokeRepeating("RandomizeMoveAndRotate", Random.Range(0, 5), 5.0f);
	}

    void Update()
    {
        // Translate works in local space by default, so the drift direction turns with the cloud's
        // yaw.
        myTransform.Translate(moveX * Time.deltaTime, moveY * Time.deltaTime, moveZ * Time.deltaTime);
        myTransform.Rotate(0.0f, rotateY * Time.deltaTime, 0.0f);
        Vector3 newPos = myTransform.localPosition;
        // Example: starting at x = 10, x stays between -40 and 60.
        newPos.x = Mathf.Clamp(newPos.x, minPos.x, maxPos.x);
        newPos.y = Mathf.Clamp(newPos.y, minPos.y, maxPos.y);
        newPos.z = Mathf.Clamp(newPos.z, minPos.z, maxPos.z);
        myTransform.localPosition = newPos;
    }

    void RandomizeMoveAndRotate()
    {
        moveX = Random.Range(-randomValue, randomValue);
        moveY = Random.Range(-randomValue, randomValue);
        moveZ = Random.Range(-randomValue, randomValue);
        rotateY = Random.Range(-randomValue, randomValue);
    }
}
