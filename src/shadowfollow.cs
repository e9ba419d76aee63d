/*
 * Keeps this object placed over a target, heightProjector units above it, and destroys this object
 * once the target is gone.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class shadowfollow : MonoBehaviour
{
    public GameObject gameObjectToFollow;
    public float heightProjector;
    
    public shadowfollow()
    {
        heightProjector = 2f;
    }
    
    public virtual void Start()
    {
    }
    
    public virtual void Update()
    {
        // Unity's bool conversion of a GameObject is false both for null and for a destroyed
        // object, so the target's destruction reaches the else branch.
        if (gameObjectToFollow)
        {
            // The three axis copies give the target's position plus (0, heightProjector, 0); for
            // example, a target at (3, 1, 5) with the default of 2 puts this object at (3, 3, 5).
            float targetX;
            Vector3 positionX;
            targetX = gameObjectToFollow.transform.position.x;
            positionX = gameObject.transform.position;
            positionX.x = targetX;
            gameObject.transform.position = positionX;
            float targetY;
            Vector3 positionY;
            targetY = (gameObjectToFollow.transform.position.y + heightProjector);
            positionY = gameObject.transform.position;
            positionY.y = targetY;
            gameObject.transform.position = positionY;
            float targetZ;
            Vector3 positionZ;
            targetZ = gameObjectToFollow.transform.position.z;
            positionZ = gameObject.transform.position;
            positionZ.z = targetZ;
            gameObject.transform.position = positionZ;
        }
        else
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
