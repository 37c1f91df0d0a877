// Stands in for the Unity engine: the built-in components the scripts use. Sound is a printed line; nothing is drawn.
using System;

namespace UnityEngine
{
    public class AudioSource : Component
    {
        public bool isPlaying;
        internal float? playAt;

        public void Play()
        {
            playAt = null;
            isPlaying = true;
            Console.WriteLine("[audio] " + gameObject.name + " plays");
        }

        /// <summary>Starts the source once that much game time has passed.</summary>
        public void PlayDelayed(float delay)
        {
            playAt = Time.time + delay;
        }

        public void Stop()
        {
            playAt = null;
            isPlaying = false;
            Console.WriteLine("[audio] " + gameObject.name + " stops");
        }
    }

    public class AudioLowPassFilter : Component
    {
        public bool enabled = true;
    }

    public class Light : Component
    {
        public Color color;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>A box of this size around the object's position; two boxes that begin to overlap trigger both objects.</summary>
    public class Collider2D : Component
    {
        public Vector3 size = new Vector3(1, 1, 0);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
