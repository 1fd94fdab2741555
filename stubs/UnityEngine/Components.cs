// Stands in for the Unity engine: rendering, animation and sound components. They hold state and
// draw nothing; the speaker's stand-in prints what plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public bool flipX;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go ? go.GetComponent<Camera>() : null;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        string state = "", next;
        double since;
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        /// <summary>The state changes at the frame's animation update, after Update.</summary>
        public void Play(string stateName) { next = stateName; }

        internal void Advance()
        {
            if (next == null) return;
            state = next;
            next = null;
            since = Engine.time;
        }

        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }

        public void SetInteger(string parameter, int value) { integers[parameter] = value; }

        /// <summary>normalizedTime grows by 1 a second of scaled time from the last Play or CrossFade.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            return new AnimatorStateInfo { state = state, normalizedTime = (float)(Engine.time - since) };
        }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public float maxDistance = 500;
        public AudioRolloffMode rolloffMode;
        bool playing;
        double startedAt;

        public void Play()
        {
            playing = true;
            startedAt = Engine.realtime;
            Console.WriteLine("play " + clip.name);
        }

        public void Stop() { playing = false; }

        /// <summary>Until the clip's length has passed, or while it loops.</summary>
        public bool isPlaying { get { return playing && (loop || Engine.realtime - startedAt < clip.length); } }
    }

    public class ParticleSystem : Component
    {
        public class CollisionModule
        {
            readonly Transform[] planes = new Transform[6];
            public void SetPlane(int index, Transform transform) { planes[index] = transform; }
        }

        public readonly CollisionModule collision = new CollisionModule();
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
