// Stand-in for the Unity engine's renderers, animator, camera, audio and resources, not the engine
// itself. Nothing is drawn; each sound played is written to the console (clip, volume, loop or
// one shot) so that a person learns what a device would play.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    /// <summary>
    /// Keeps the bools and triggers it is given so that they can be read; plays nothing.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> mBools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            mBools[name] = value;
        }

        public void SetTrigger(string name)
        {
            mBools[name] = true;
        }

        public void SetFloat(string name, float value)
        {
        }

        public bool GetBool(string name)
        {
            return mBools.TryGetValue(name, out bool value) && value;
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Write(clip, loop ? "loop" : "once");
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Write(oneShot, "one shot");
        }

        private void Write(AudioClip played, string how)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound {0} volume {1} {2}", played ? played.name : "(none)", volume, how));
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The asset that the host makes for the path (Engine.AssetMaker), else null.
        /// </summary>
        public static Object Load(string path)
        {
            return Engine.LoadAsset(path);
        }
    }
}
