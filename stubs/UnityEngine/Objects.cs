// A stand-in for the Unity engine, not the engine: the objects, components and the frame loop that
// the game's scripts use, with the members the host needs to build scenes and run frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>Copies the whole object of a GameObject or a component, places the copy in the
        /// running scene and returns its matching part.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, active = source.active };
            copy.components.Clear();
            // Only this object's components are cloned, member by member, and no child objects are
            // copied, unlike Unity, which copies the whole hierarchy below the original.
            foreach (Component part in source.components)
            {
                copy.components.Add(part.CopyTo(copy));
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        /// <summary>
        /// Only whole GameObjects can be destroyed here, with no delay, whereas Unity's Destroy
        /// also takes a component and an optional delay.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Active().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true) { }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            AddComponent<Transform>();
            if (inScene)
            {
                Engine.objects.Add(this);
            }
        }

        /// <summary>For the host: an object that is only a source for Instantiate, outside the scene.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var part = new T { gameObject = this };
            components.Add(part);
            return part;
        }

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;

        float Radians => rotation.zAngle * (float)Math.PI / 180f;
        public Vector3 up => new Vector3(-MathF.Sin(Radians), MathF.Cos(Radians), 0);
        Vector3 right => new Vector3(MathF.Cos(Radians), MathF.Sin(Radians), 0);

        public void Translate(Vector3 v) => position += right * v.x + up * v.y + Vector3.forward * v.z;
        public void Rotate(Vector3 eulers) => rotation = Quaternion.Euler(0, 0, rotation.zAngle + eulers.z);
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;

        /// <summary>For an orthographic camera on a 1280 x 720 screen.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 pixel)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (pixel.x - 640) / 360 * orthographicSize, at.y + (pixel.y - 360) / 360 * orthographicSize, at.z);
        }
    }

    /// <summary>A circle of radius that moves by its velocity and bounces off the walls of the view.</summary>
    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
        public float radius;

        /// <summary>One physics step of 0.02 s on a unit mass.</summary>
        public void AddForce(Vector3 force) => velocity += force * 0.02f;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    /// <summary>For the host: the running scene and the engine's loop, one Step a frame.</summary>
    public static class Engine
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly HashSet<(Rigidbody2D, Rigidbody2D)> touching = new HashSet<(Rigidbody2D, Rigidbody2D)>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static string levelToLoad;
        internal static float time;
        public static string sceneName;

        public static void Register(string name, Action build) => scenes[name] = build;

        public static void Load(string name)
        {
            objects = new List<GameObject>();
            started.Clear();
            invokes.Clear();
            touching.Clear();
            destroyed.Clear();
            EventSystem.current = new EventSystem();
            sceneName = name;
            scenes[name]();
        }

        public static List<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

        public static void Step()
        {
            time += Time.deltaTime;
            var behaviours = Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(started.Add).ToList())
            {
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
            {
                // An exception thrown by Start, Update or any other message leaves Step at once,
                // whereas Unity logs it and goes on with the frame.
                Send(behaviour, "Update");
            }
            foreach (var due in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(due);
                Send(due.target, due.method);
            }
            Physics();
            objects.RemoveAll(destroyed.Contains);
            started.RemoveWhere(b => destroyed.Contains(b.gameObject));
            touching.RemoveWhere(pair => destroyed.Contains(pair.Item1.gameObject) || destroyed.Contains(pair.Item2.gameObject));
            destroyed.Clear();
            Input.EndFrame();
            if (levelToLoad != null)
            {
                string name = levelToLoad;
                levelToLoad = null;
                Load(name);
            }
        }

        static void Physics()
        {
            var bodies = Active().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList();
            foreach (Rigidbody2D body in bodies)
            {
                Vector3 at = body.transform.position += body.velocity * Time.deltaTime;
                if (Math.Abs(at.x) > 8.9f && at.x * body.velocity.x > 0) body.velocity.x = -body.velocity.x;
                if (Math.Abs(at.y) > 5f && at.y * body.velocity.y > 0) body.velocity.y = -body.velocity.y;
            }
            for (int i = 0; i < bodies.Count; i++)
            {
                for (int j = i + 1; j < bodies.Count; j++)
                {
                    Rigidbody2D a = bodies[i], b = bodies[j];
                    Vector3 gap = a.transform.position - b.transform.position;
                    // A contact needs only two active bodies whose circles overlap; Unity also
                    // needs a Collider2D on each.
                    if (gap.x * gap.x + gap.y * gap.y >= (a.radius + b.radius) * (a.radius + b.radius))
                    {
                        touching.Remove((a, b));
                    }
                    else if (!destroyed.Contains(a.gameObject) && !destroyed.Contains(b.gameObject) && touching.Add((a, b)))
                    {
                        Collide(a.gameObject, b.gameObject);
                        Collide(b.gameObject, a.gameObject);
                    }
                }
            }
        }

        static void Collide(GameObject self, GameObject other)
        {
            foreach (MonoBehaviour behaviour in self.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, "OnCollisionEnter2D", new Collision2D { gameObject = other });
            }
        }

        /// <summary>Calls a message by name, private ones too, as Unity does.</summary>
        static void Send(MonoBehaviour target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
