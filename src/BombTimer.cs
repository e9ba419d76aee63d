/*
 * Counts a bomb toward detonation each frame while fading its material color, then explodes it.
 * The explosion plays a sound, spawns a short-lived particle effect, and pushes every rigidbody
 * within explosionRadius. A bomb that falls below y = -10 is removed instead.
 */
using UnityEngine;

[System.Serializable]
public class BombTimer : MonoBehaviour {
	
	public AudioClip explosionSound;
	
	public Color colorStart;
	public Color colorEnd;
		
	public GameObject splatterParticles;
	
	public float explosionRadius;
	public float explosionPower;
	
	public float timerRate;
	public float timerProgression;
	
	public bool destroying;
	
	public BombTimer() {
		colorStart = Color.red;
		colorEnd = Color.green;
		explosionRadius = 5.0f;
		explosionPower = 10.0f;
		timerRate = 0.005f;
	}
	
	public virtual void IncreaseTimerToExplosion () {
		// At timerRate 0.005, timerProgression reaches 1 after 200 seconds of frames.
		timerProgression += Time.deltaTime*timerRate;
		if( timerProgression >= 1.0f ){
			destroying = true;
			// Destroy with no delay takes effect after the current frame's updates, so BlowUp
			// still reads this object's position.
			Object.Destroy(gameObject, 0);
			BlowUp();
			return;
		}
		
        // The color goes from colorStart at 0 to colorEnd at 1.
        gameObject.renderer.material.color = Color.Lerp(colorStart, colorEnd, timerProgression);
	}
	
	public virtual void BlowUp () {
		DoBlowUpEffect();
		AudioSource.PlayClipAtPoint(explosionSound, transform.position);
		
		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, explosionRadius);
		foreach (Collider hit in colliders)
		{
			if (!hit)
				continue;
			
			// add explosion force if it has a rigidbody
			if (hit.rigidbody)
				hit.rigidbody.AddExplosionForce(explosionPower, explosionPos, explosionRadius, 3.0f);
		}
	}
	
	public virtual void DoBlowUpEffect () {
		GameObject clone = (GameObject) Instantiate(splatterParticles, transform.position, transform.rotation);
		((ParticleSystem) clone.GetComponent(typeof(ParticleSystem))).startSize = 1.42f;
		// The particle clone is removed after 1 second.
		Object.Destroy(clone, 1);
	}

	public virtual void Update () {
		IncreaseTimerToExplosion();
		
		if ( transform.position.y < -10 && !destroying){
		   	destroying = true;
			Object.Destroy(gameObject, 0.5f);
		}
	}
	
}
