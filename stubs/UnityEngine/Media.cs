// Stand-in for Unity's audio and rendering: nothing is rendered or heard; each sound prints a line.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            if (clip != null) Engine.Print("sound " + clip.name);
        }

        public void Stop()
        {
            if (isPlaying && clip != null) Engine.Print("stop " + clip.name);
            isPlaying = false;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            if (clip != null) Engine.Print("sound " + clip.name);
        }
    }

    public class Material : Object
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        [System.NonSerialized] Material _instance;

        /// <summary>
        /// Only the color is copied into the new instance here, while Unity clones the whole shared
        /// material. In both, sharedMaterial then refers to the instance.
        /// </summary>
        public Material material
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Material();
                    if (sharedMaterial != null) _instance.color = sharedMaterial.color;
                    sharedMaterial = _instance;
                }
                return _instance;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer { }

    public class Sprite : Object { }
}
