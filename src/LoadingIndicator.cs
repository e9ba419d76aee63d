/*
 * While a scene is loading, OnGUI clears the texture on this object's GUITexture; Start, Update
 * and Main do nothing.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class LoadingIndicator : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        if (Application.isLoadingLevel)
        {
            GUITexture dummyTexture = (GUITexture)GetComponent(typeof(GUITexture));
            dummyTexture.texture = null;
        }
    }

    public virtual void Main()
    {
    }
}
