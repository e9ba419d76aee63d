/// <summary>
/// Gives its object ten hits. Each collision spawns a splatter particle effect for one second,
/// makes that effect larger with every hit taken and shrinks the object by 2 percent. The tenth hit
/// destroys the object.
/// </summary>
[System.Serializable]
public class SplatterOnCollision : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject splatterParticles;
    public int numberOfLifes;
    public SplatterOnCollision() => numberOfLifes = 10;
    public void OnCollisionEnter(UnityEngine.Collision myCollision) {
        numberOfLifes--;
        UnityEngine.GameObject splatter = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(splatterParticles, transform.position, transform.rotation);
        // The size grows with hits taken: the first hit gives 0.142 and the tenth gives 1.42.
        float particleSize = 1.42f * (10 - numberOfLifes) / 10;
        ((UnityEngine.ParticleSystem)splatter.GetComponent(typeof(UnityEngine.ParticleSystem))).startSize = particleSize;
        UnityEngine.Debug.Log(string.Empty + particleSize);
        UnityEngine.Object.Destroy(splatter, 1f);
        transform.localScale = transform.localScale * 0.98f;
        if (numberOfLifes <= 0) UnityEngine.Object.Destroy(gameObject);
    }
}
