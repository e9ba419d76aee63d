/*
 * Lets a floor cube wear down under decay: each ReceiveDecay call advances its progress and shifts
 * its color, and full decay gives it a Rigidbody so it drops. Cubes below y = -10 are removed.
 */
using UnityEngine;

[System.Serializable]
public class DecayReceive : MonoBehaviour {
	
	public Color colorStart;
	public Color colorEnd;
	
	public float decayRate;
	public float decayProgression;
	
	public bool destroying;
	
	public DecayReceive() {
		colorStart = Color.red;
		colorEnd = Color.green;
		decayRate = 0.01f;
	}
	
	public virtual void ReceiveDecay () {
		// At decayRate 0.01 it takes 100 seconds of decay frames to reach 1.
		decayProgression += Time.deltaTime*decayRate;
		if(decayProgression >= 1.0f ){
			// The Rigidbody is added once, letting physics drop the cube. After that the color is
			// no longer updated.
			if( !gameObject.rigidbody ){
				gameObject.AddComponent(typeof(Rigidbody));
			}
			return;
		}
		
        gameObject.renderer.material.color = Color.Lerp(colorStart, colorEnd, decayProgression);
	}
	
	public virtual void Update () {
		if ( transform.position.y < -10 && !destroying){
		   	destroying = true;
			Object.Destroy(gameObject, 0.5f);
		}
	}
	
}
