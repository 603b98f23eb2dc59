/*
 * Turns the mist emitters among this object's children on while it is inside a trigger, and off
 * when it leaves. Start switches them all off. Update flips them only when inCloud and isSet
 * disagree, so emit is written once per change.
 */
using UnityEngine;

public class CloudSensor : MonoBehaviour
{

    public bool inCloud;
    ParticleEmitter[] mist;
    bool isSet;
    // Use this for initialization
    void Start()
    {
        mist = GetComponentsInChildren<ParticleEmitter>();

        if (mist.Length <= 0)
        {
            Debug.Log("Not mist particles found");
            return;
        }

        foreach (ParticleEmitter pEmitter in mist)
        {
            pEmitter.emit = false;
        }

        
    }
	void Update () {

        // With no emitters found in Start, Update does nothing.
        if (mist.Length <= 0) return;
        if (inCloud && !isSet)
        {
            isSet = true;
            foreach (ParticleEmitter pEmitter in mist)
            {
                pEmitter.emit = true;
            }
        }
        else if (!inCloud && isSet)
        {
            isSet = false;
            foreach (ParticleEmitter pEmitter in mist)
            {
                pEmitter.emit = false;
            }
        }
	}

    void OnTriggerEnter()
    {
        inCloud = true;
    }

    /// <summary>
    /// Re-asserting the flag each physics step sets it true again after an exit if another trigger
    /// is still overlapping.
    /// </summary>
    void OnTriggerStay()
    {
        inCloud = true;
    }
    
    void OnTriggerExit()
    {
        inCloud = false;
    }
}
