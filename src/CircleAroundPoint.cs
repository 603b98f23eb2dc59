using UnityEngine;

/// <summary>
/// Flies its object in a level circle of the given radius round circlePoint, moving forward and
/// turning at a limited rate toward the circle's tangent.
/// </summary>
public class CircleAroundPoint : MonoBehaviour 
{
	public Transform circlePoint;
	public float radius = 400f;
	public float speed = 100f;
	public float turnRate = 30f;
	private Transform myTransform;

	void Start () 
	{
		myTransform = GetComponent<Transform>();
	}
	
	void Update () 
	{
		if(circlePoint == null)
			return;
		
		myTransform.Translate(Vector3.forward * speed * Time.deltaTime);
		
		// Flat direction to the centre; the tangent is leaned inward or outward by how far the
		// object is off the radius, so it settles on the circle from anywhere, the centre included.
		Vector3 toCentre = circlePoint.position - myTransform.position;
		toCentre.y = 0f;
		float distance = toCentre.magnitude;
		toCentre.Normalize();
		Vector3 newDir = Vector3.Cross(Vector3.up, toCentre) + toCentre * ((distance - radius) / radius);
		newDir.Normalize();
		float singleStep = Mathf.Deg2Rad * turnRate * Time.deltaTime;
		myTransform.forward = Vector3.RotateTowards(myTransform.forward, newDir, singleStep, 0f);
	}
}
