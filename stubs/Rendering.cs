// Stand-in for the engine's cameras, renderers, sound, animation and particles: plain holders of what the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
        public override string ToString() => name;
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public Color backgroundColor;
        public static Camera main
        {
            get
            {
                // Any Camera on the first object tagged MainCamera is returned, enabled or not,
                // while Unity returns the first enabled camera with that tag.
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
        float Scale => orthographicSize / (Screen.height / 2f);
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // The orthographic flag is never read, so this maps points as an orthographic camera
            // would even when the flag is false.
            Vector3 local = new Vector3((p.x - Screen.width / 2f) * Scale, (p.y - Screen.height / 2f) * Scale, p.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(local.x / Scale + Screen.width / 2f, local.y / Scale + Screen.height / 2f, local.z);
        }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public float startWidth = 1f;
        public float endWidth = 1f;
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public int playCount;
        public void Play() { playCount++; }
    }

    public class Animator : Behaviour
    {
        public List<string> played = new List<string>();
        public void Play(string stateName) { played.Add(stateName); }
        public void Play(string stateName, int layer) { played.Add(stateName); }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying = true;
        public MainModule main => new MainModule(this);
        public void Stop() { isPlaying = false; }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public MinMaxGradient startColor { get => new MinMaxGradient(system.startColor); set => system.startColor = value.color; }
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
        }
    }

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        void Awake() { current = this; }
        public bool IsPointerOverGameObject()
        {
            Vector3 p = Input.mousePosition;
            foreach (Component c in Engine.LiveComponents())
            {
                // Any active RectTransform with a positive size counts, with anchoredPosition
                // taken as its screen centre, while Unity raycasts the UI under the pointer
                // instead.
                if (c is RectTransform r && r.gameObject.activeInHierarchy && r.sizeDelta.x > 0 && r.sizeDelta.y > 0
                    && System.Math.Abs(p.x - r.anchoredPosition.x) <= r.sizeDelta.x / 2 && System.Math.Abs(p.y - r.anchoredPosition.y) <= r.sizeDelta.y / 2)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
