// Stands in for the Unity engine: the scenes the host registers and the frame loop that runs the scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 50;

        /// <summary>The builder of each scene index; loading a scene runs it.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        /// <summary>Every object of the loaded scene, first made first.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>Set by Application.Quit; the run ends at the end of that frame.</summary>
        public static bool quit;

        internal static int frame;
        internal static int? sceneToLoad;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Every object of the old scene goes and the builder registered for the index makes the new one.</summary>
        public static void Load(int index)
        {
            objects.Clear();
            coroutines.Clear();
            destroyed.Clear();
            touching.Clear();
            sceneToLoad = null;
            Application.loadedLevel = index;
            scenes[index]();
            Console.WriteLine("[scene] " + index);
        }

        /// <summary>One frame, with the input the host set: delayed sounds, Start, triggers, mouse, Update, coroutines, then the end of the frame.</summary>
        public static void Frame()
        {
            foreach (AudioSource source in Active().SelectMany(o => o.components.OfType<AudioSource>()))
            {
                if (source.playAt <= Time.time)
                {
                    source.Play();
                }
            }
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.gameObject.activeSelf && !script.started)
                {
                    script.started = true;
                    Call(script, "Start", null);
                }
            }
            Triggers();
            GameObject pointed = Input.pointerOver;
            if (pointed != null && pointed.activeSelf && objects.Contains(pointed))
            {
                if (Input.mouseDown)
                {
                    pointed.SendMessage("OnMouseDown");
                }
                pointed.SendMessage("OnMouseOver");
            }
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.started && script.gameObject.activeSelf)
                {
                    Call(script, "Update", null);
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutines.Contains(coroutine) && frame >= coroutine.frame && Time.time >= coroutine.time)
                {
                    coroutine.Step();
                }
            }
            EndFrame();
        }

        static void EndFrame()
        {
            foreach (GameObject gone in destroyed.ToArray())
            {
                objects.Remove(gone);
                coroutines.RemoveAll(c => c.owner.gameObject == gone);
                gone.SendMessage("OnDestroy");
            }
            destroyed.Clear();
            frame++;
            if (quit)
            {
                Console.WriteLine("[quit]");
            }
            else if (sceneToLoad is int index)
            {
                Load(index);
            }
        }

        /// <summary>OnTriggerEnter2D on both objects when two colliders' boxes begin to overlap.</summary>
        static void Triggers()
        {
            Collider2D[] colliders = Active().SelectMany(o => o.components.OfType<Collider2D>()).ToArray();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    if (Math.Abs(pa.x - pb.x) * 2 < a.size.x + b.size.x && Math.Abs(pa.y - pb.y) * 2 < a.size.y + b.size.y)
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Where(pair => !touching.Contains(pair)).ToArray())
            {
                a.gameObject.SendMessage("OnTriggerEnter2D", b);
                b.gameObject.SendMessage("OnTriggerEnter2D", a);
            }
            touching = now;
        }

        static IEnumerable<GameObject> Active() => objects.Where(o => o.activeSelf).ToArray();

        static MonoBehaviour[] Scripts() => Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        /// <summary>Calls the script's method of that name, private or not, with the value when it takes one.</summary>
        internal static void Call(MonoBehaviour script, string name, object value)
        {
            (Type, string) key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                method = methods[key] = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}
