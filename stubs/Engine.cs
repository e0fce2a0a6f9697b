// Stand-in for the Unity engine (not Unity's code): the object model, messages, coroutines, time
// and logging that the game's scripts call, written from those calls. Host.cs plays the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destruido;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        private static bool Vivo(Object o) => (object)o != null && !o.destruido;
        public static bool operator ==(Object a, Object b) => Vivo(a) || Vivo(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f) => Host.destruir.Add((obj, Time.time + t));

        public static T FindObjectOfType<T>() where T : Object =>
            Host.Activos().OfType<T>().FirstOrDefault();

        /// <summary>Clones the object and its components' fields into the scene, then awakens it.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copia = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
            copia.transform.localScale = original.transform.localScale;
            copia.transform.position = position;
            copia.transform.rotation = rotation;
            var mapa = new Dictionary<object, object> { [original] = copia, [original.transform] = copia.transform };
            foreach (var c in original.componentes)
            {
                var nuevo = (Component)Activator.CreateInstance(c.GetType());
                nuevo.gameObject = copia;
                copia.componentes.Add(nuevo);
                mapa[c] = nuevo;
            }
            foreach (var c in original.componentes)
                for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    if (t != typeof(Component) && t != typeof(MonoBehaviour))
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            var v = f.GetValue(c);
                            f.SetValue(mapa[c], v != null && mapa.TryGetValue(v, out var m) ? m : v);
                        }
            if (copia.activeSelf) copia.Despertar();
            return copia;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> componentes = new List<Component>();
        internal bool despierto;
        internal bool activo => activeSelf && !destruido;

        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        /// <summary>A new object joins the scene and is awakened at the start of the next frame.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objetos.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            componentes.Add(c);
            if (despierto && activeSelf) c.Despertar();
            return c;
        }

        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName) => Mensaje(methodName);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (!despierto || destruido) return;
            if (!value) Host.rutinas.RemoveAll(r => ReferenceEquals(r.dueño.gameObject, this));
            foreach (var c in componentes.ToArray())
                if (c is Behaviour b && b.enabled) c.Mensaje(value ? "OnEnable" : "OnDisable");
        }

        internal void Despertar()
        {
            despierto = true;
            foreach (var c in componentes.ToArray()) c.Despertar();
        }

        internal void Mensaje(string metodo, params object[] args)
        {
            foreach (var c in componentes.ToArray()) c.Mensaje(metodo, args);
        }

        internal void MarcarDestruido()
        {
            destruido = true;
            componentes.ForEach(c => c.destruido = true);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        internal void Despertar()
        {
            Mensaje("Awake");
            if (this is Behaviour b && b.enabled) Mensaje("OnEnable");
        }

        /// <summary>Calls the script's method of that name, private ones too, as Unity's messages do.</summary>
        internal void Mensaje(string metodo, params object[] args)
        {
            var m = GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || destruido) return;
            try { m.Invoke(this, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    public class Behaviour : Component
    {
        private bool activado = true;

        public bool enabled
        {
            get => activado;
            set
            {
                if (activado == value) return;
                activado = value;
                if (gameObject.despierto && gameObject.activo) Mensaje(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool iniciado;

        public Coroutine StartCoroutine(IEnumerator rutina)
        {
            var c = new Coroutine(this, rutina);
            Host.rutinas.Add(c);
            c.Avanzar();
            return c;
        }

        public void StopCoroutine(Coroutine rutina) => Host.rutinas.Remove(rutina);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    /// <summary>Runs to its first yield at once; then null resumes next frame, WaitForSeconds after that much scaled time.</summary>
    public class Coroutine
    {
        internal readonly MonoBehaviour dueño;
        private readonly IEnumerator rutina;
        internal int desdeFrame;
        internal float hasta;

        internal Coroutine(MonoBehaviour dueño, IEnumerator rutina)
        {
            this.dueño = dueño;
            this.rutina = rutina;
        }

        internal void Avanzar()
        {
            if (!rutina.MoveNext())
            {
                Host.rutinas.Remove(this);
                return;
            }
            desdeFrame = Host.frame;
            hasta = Time.time + (rutina.Current is WaitForSeconds w ? w.segundos : 0f);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float segundos;
        public WaitForSeconds(float seconds) => segundos = seconds;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        internal static float time;
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawWireSphere(Vector3 center, float radius) =>
            Console.WriteLine($"Gizmos: esfera de alambre {color} en {center}, radio {radius}");
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> valores = new Dictionary<string, float>();
        private readonly HashSet<string> disparadores = new HashSet<string>();

        public void SetFloat(string name, float value) => valores[name] = value;
        public float GetFloat(string name) => valores.TryGetValue(name, out var v) ? v : 0f;
        public void SetTrigger(string name) => disparadores.Add(name);
        /// <summary>The stand-in's own reading: whether SetTrigger was called since the last Rebind.</summary>
        public bool TriggerSet(string name) => disparadores.Contains(name);
        public void Rebind() { valores.Clear(); disparadores.Clear(); }
        public void Update(float deltaTime) { }
        public void Play(int stateNameHash, int layer, float normalizedTime) { }
    }

    /// <summary>Blank placeholder: no sound is played here.</summary>
    public class AudioClip : Object { }

    /// <summary>Blank placeholder: no sound is played here.</summary>
    public class AudioSource : Behaviour { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
