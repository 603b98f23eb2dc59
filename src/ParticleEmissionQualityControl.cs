using UnityEngine;

/// <summary>
/// Scales a particle emitter's emission to the current quality level, checked every 3 seconds.
/// </summary>
public class ParticleEmissionQualityControl : MonoBehaviour {
	
	string qualityOnAwake;

	bool emitOnStart; //false if you want the smoke only *after* the plane has been shot, true if at beginning of level.
	
	float minEmission;
	float maxEmission;
	
	void Start() {
		minEmission=particleEmitter.minEmission;
		maxEmission=particleEmitter.maxEmission;
		emitOnStart=particleEmitter.emit;
		
		InvokeRepeating("UpdateEmissions", 0.0f, 3.0f);
	}
	
	void UpdateEmissions() {
		
		// qualityOnAwake starts null, so the first call always applies the scaling.
		if(QualitySettings.currentLevel.ToString()!=qualityOnAwake) {//only enters on rare occasions - if quality changed in game
			//record latest quality level
			qualityOnAwake=QualitySettings.currentLevel.ToString();
			// Restores the original emit flag so leaving "Fastest" turns emission back on.
			particleEmitter.emit=emitOnStart;			
			switch (qualityOnAwake) {
			case "Fastest":
				particleEmitter.emit=false;
				break;
			case "Fast":
				// Scaling always starts from the values read in Start, so repeated changes do not
				// compound.
				particleEmitter.minEmission=minEmission*0.25f;
				particleEmitter.maxEmission=maxEmission*0.25f;
				break;
			case "Simple":
				particleEmitter.minEmission=minEmission*0.5f;
				particleEmitter.maxEmission=maxEmission*0.5f;
				break;
			case "Good":
				particleEmitter.minEmission=minEmission*1.0f;
				particleEmitter.maxEmission=maxEmission*1.0f;
				break;
			case "Beautiful":
				particleEmitter.minEmission=minEmission*1.5f;
				particleEmitter.maxEmission=maxEmission*1.5f;
				break;
			case "Fantastic":
				particleEmitter.minEmission=minEmission*2.0f;
				particleEmitter.maxEmission=maxEmission*2.0f;
				break;
			default:
				break;
			}
		}
	}
}
