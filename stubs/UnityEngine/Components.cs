// Stand-in for the engine's built-in components and assets: GUI elements, materials, sound, particles, camera.
namespace UnityEngine
{
    public class Texture2D : Object { }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        /// <summary>Each copy made by Instantiate gets its own material.</summary>
        public Material material = new Material();
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Material material = new Material();
    }

    /// <summary>Drawn at transform.position * screen + pixelInset, sized pixelInset + localScale * screen.</summary>
    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Texture2D texture;
        public Rect pixelInset;

        /// <summary>The area in screen pixels, from the bottom left.</summary>
        public Rect GetScreenRect() => new Rect(
            transform.position.x * Screen.width + pixelInset.x,
            transform.position.y * Screen.height + pixelInset.y,
            pixelInset.width + transform.localScale.x * Screen.width,
            pixelInset.height + transform.localScale.y * Screen.height);

        public bool HitTest(Vector3 screenPosition) => GetScreenRect().Contains(new Vector2(screenPosition.x, screenPosition.y));
    }

    public class GUISkin { }

    public class GUIStyle { }

    public class AudioClip : Object { }

    /// <summary>There is no sound: playing does nothing.</summary>
    public class AudioSource : Behaviour
    {
        public void Play() { }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1f;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }
}
