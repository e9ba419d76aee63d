/*
 * Awake stores the latest instance in a static field and adds a hidden GUITexture showing texture,
 * centred on screen. Load shows that indicator and then starts the scene load by name.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class SceneLoader : MonoBehaviour
{
    public Texture2D texture;

    public Texture2D bgTexture;

    [System.NonSerialized]
    private static SceneLoader instance;

    public bool nonStaticVariable;

    public static SceneLoader Instance()
    {
        return instance;
    }

    public virtual void Awake()
    {
        // Each new SceneLoader replaces the previous one here.
        instance = this;
        ((GUITexture)gameObject.AddComponent(typeof(GUITexture))).enabled = false;
        guiTexture.texture = texture;
        float width = 140;
        float height = 28;
        // Negative half-size offsets centre the 140 by 28 pixel inset on the object's position,
        // which is set below to the viewport centre.
        float x = -width / 2;
        float y = -height / 2;
        Rect inset = guiTexture.pixelInset;
        inset.width = width;
        inset.height = height;
        inset.x = x;
        inset.y = y;
        guiTexture.pixelInset = inset;
        transform.position = new Vector3(0.5f, 0.5f, 1f);
    }

    public virtual void Load(string name)
    {
        Debug.Log("Load Scene");
        // Load shows the static instance's texture rather than this one's, so some SceneLoader
        // must have run Awake first.
        instance.guiTexture.enabled = true;
        Application.LoadLevel(name);
    }

    public virtual void DoSomeThing()
    {
        Debug.Log("Working");
    }
}
