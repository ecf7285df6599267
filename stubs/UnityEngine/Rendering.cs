// Stand-in for UnityEngine rendering types (Material, Renderer, SpriteRenderer, LineRenderer, ParticleSystem, Animator, AnimationCurve),
// the UI canvas (Canvas, RenderMode, CanvasGroup, RectTransformUtility), Gizmos, GUILayout and JsonUtility. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>Shader properties by name; a colour and numbers (ints are kept as floats, as Unity does).</summary>
    public class Material : Object
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        private Material() { }

        public Material(Material source)
        {
            m_Color = source.m_Color;
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            name = source.name;
        }

        public Color color { get => m_Color; set => m_Color = value; }
        public void SetFloat(string name, float value) => m_Floats[name] = value;
        public float GetFloat(string name) => m_Floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetInt(string name, int value) => m_Floats[name] = value;
    }

    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Material m_Material;
        private bool materialInstanced;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        /// <summary>The first use makes this renderer its own copy of the shared material, as Unity does.</summary>
        public Material material
        {
            get
            {
                if (m_Material != null && !materialInstanced)
                {
                    m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
                    materialInstanced = true;
                }
                return m_Material;
            }
            set { m_Material = value; materialInstanced = false; }
        }

        public Material sharedMaterial { get => m_Material; set { m_Material = value; materialInstanced = false; } }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;

        private SpriteRenderer() { }

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public sealed class LineRenderer : Renderer
    {
        [SerializeField] private bool m_UseWorldSpace = true;
        [SerializeField] private List<Vector3> m_Positions = new List<Vector3> { Vector3.zero, Vector3.forward };

        private LineRenderer() { }

        public bool useWorldSpace { get => m_UseWorldSpace; set => m_UseWorldSpace = value; }

        public int positionCount
        {
            get => m_Positions.Count;
            set
            {
                while (m_Positions.Count < value) m_Positions.Add(Vector3.zero);
                if (m_Positions.Count > value) m_Positions.RemoveRange(Math.Max(0, value), m_Positions.Count - Math.Max(0, value));
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Count)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds!");
                return;
            }
            m_Positions[index] = position;
        }

        public Vector3 GetPosition(int index) => index >= 0 && index < m_Positions.Count ? m_Positions[index] : Vector3.zero;
    }

    /// <summary>Emits nothing; plays from Play (and on enable when it plays on awake) until Stop. Play and Stop reach child systems too.</summary>
    public sealed class ParticleSystem : Component
    {
        [SerializeField] private bool m_PlayOnAwake = true;
        private bool playing;

        private ParticleSystem() { }

        public bool isPlaying => playing;

        public void Play()
        {
            foreach (var ps in GetComponentsInChildren<ParticleSystem>()) ps.playing = true;
        }

        public void Stop()
        {
            foreach (var ps in GetComponentsInChildren<ParticleSystem>(true)) ps.playing = false;
        }

        private void OnEnable()
        {
            if (m_PlayOnAwake) playing = true;
        }

        private void OnDisable() => playing = false;
    }

    public class Animator : Behaviour
    {
        private Animator() { }

        /// <summary>There is no animation engine: nothing is played.</summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
    }

    [Serializable]
    public struct Keyframe
    {
        private float m_Time, m_Value, m_InTangent, m_OutTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            m_Time = time; m_Value = value; m_InTangent = inTangent; m_OutTangent = outTangent;
        }

        public float time { get => m_Time; set => m_Time = value; }
        public float value { get => m_Value; set => m_Value = value; }
        public float inTangent { get => m_InTangent; set => m_InTangent = value; }
        public float outTangent { get => m_OutTangent; set => m_OutTangent = value; }
    }

    /// <summary>Keys joined by cubic Hermite segments; clamped before the first and after the last key.</summary>
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private Keyframe[] m_Keys;

        public AnimationCurve() : this(Array.Empty<Keyframe>()) { }

        public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

        public Keyframe[] keys
        {
            get => (Keyframe[])m_Keys.Clone();
            set => m_Keys = (value ?? Array.Empty<Keyframe>()).OrderBy(k => k.time).ToArray();
        }

        public int length => m_Keys.Length;

        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            var last = m_Keys[m_Keys.Length - 1];
            if (time >= last.time) return last.value;
            int i = 0;
            while (time > m_Keys[i + 1].time) i++;
            Keyframe a = m_Keys[i], b = m_Keys[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent
                   + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    public sealed class Canvas : Behaviour
    {
        [SerializeField] private RenderMode m_RenderMode;
        [SerializeField] private Camera m_Camera;
        [SerializeField] private int m_SortingOrder;

        private Canvas() { }

        public RenderMode renderMode { get => m_RenderMode; set => m_RenderMode = value; }
        public Camera worldCamera { get => m_Camera; set => m_Camera = value; }
        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private bool m_BlocksRaycasts = true;

        private CanvasGroup() { }

        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }
    }

    public static class RectTransformUtility
    {
        /// <summary>With no camera (an overlay canvas) world x/y already are screen pixels.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) =>
            cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
    }

    /// <summary>Editor drawing: nothing is drawn in play.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    /// <summary>Immediate-mode GUI with no screen: nothing is shown, a text field keeps its text, no button is ever pressed.</summary>
    public static class GUILayout
    {
        public static void Label(string text) { }
        public static string TextField(string text) => text;
        public static bool Button(string text) => false;
    }

    /// <summary>Unity's JSON: the fields Unity serializes (public, or [SerializeField]), no properties.</summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);

        public static string ToJson(object obj) => obj == null ? "" : JsonConvert.SerializeObject(obj, settings);

        /// <summary>
        /// Newtonsoft also writes dictionaries, which Unity's JsonUtility skips, so a field such as
        /// Material's float table round-trips here but would be left out by Unity.
        /// </summary>
        private sealed class FieldResolver : DefaultContractResolver
        {
            /// <summary>Base class fields first, each class in declaration order, as Unity writes them.</summary>
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                UnitySerializer.SerializedFields(objectType).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                p.Ignored = false;
                return p;
            }
        }
    }
}
