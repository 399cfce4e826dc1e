// Stand-in for the Unity engine's values, clock, input, storage, audio, animation and inspector
// attributes: only the members the scripts, the host and the tests use. Audio prints what it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public static class Time
    {
        public static float timeScale = 1f, deltaTime, time;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the run and only ints are kept, while Unity's PlayerPrefs
        /// persist between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static void OpenURL(string url) => Console.WriteLine("open " + url);

        /// <summary>
        /// Only prints and sets Engine.quit, so the host stops reading after this command; Unity
        /// would close the player.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class Screen
    {
        public static ScreenOrientation orientation;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        // The host holds a key for one frame, so it is down on that frame.
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Writable here, so a scene can flag music as playing; in Unity it is read-only and
        /// reflects actual playback.
        /// </summary>
        public bool isPlaying;
        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip)
        {
            if (AudioListener.volume > 0f)
            {
                Console.WriteLine("sound " + clip.name);
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => name == state;
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void Play(string stateName)
        {
            foreach (var b in behaviours)
            {
                b.OnStateEnter(this, new AnimatorStateInfo { state = stateName }, 0);
            }
        }
    }

    // A wait that a coroutine yields: over once the scaled clock reaches the end.
    public class WaitForSeconds
    {
        readonly float end;

        public WaitForSeconds(float seconds)
        {
            end = Time.time + seconds;
        }

        public bool keepWaiting => Time.time < end;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class TextAreaAttribute : Attribute { }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public bool isStopped;
    }
}
