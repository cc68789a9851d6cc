// Stand-in for the Unity engine: sound, animation, particles, gizmos and the Android bridge.
// What the engine would play, draw or start outside the game is printed as one line on standard output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object { }

    public class AudioClip : Object
    {
        /// <summary>For the host: a clip as it comes from the project's assets.</summary>
        public AudioClip(string name) { this.name = name; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => PlayOneShot(clip);

        /// <summary>Heard only from an enabled source on an active object while the volume is above 0.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (enabled && gameObject.activeInHierarchy && AudioListener.volume > 0) Console.WriteLine("sound: " + clip?.name + " on " + name);
        }
    }

    public class Animator : Behaviour { }

    public class GUIText : Behaviour
    {
        public string text;
    }

    /// <summary>Nothing is emitted here, so there is nothing to clear.</summary>
    public class ParticleSystem : Component
    {
        public void Clear() { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static Matrix4x4 matrix = new Matrix4x4(Vector3.zero, Quaternion.identity);

        public static void DrawCube(Vector3 center, Vector3 size) =>
            Console.WriteLine("gizmo: cube at " + matrix.MultiplyPoint(center) + " turned " + matrix.rotation.eulerAngles + " size " + size + " " + color);
    }

    /// <summary>An Android object: it keeps what is set on it; starting an activity prints the intent.</summary>
    public class AndroidJavaObject
    {
        readonly string className;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName) =>
            (T)(typeof(T) == typeof(string) ? className + "." + fieldName : (object)new AndroidJavaObject(className + "." + fieldName));

        /// <summary>A static call gives a new object of the class that records the call.</summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            var made = new AndroidJavaObject(className);
            made.values[methodName] = string.Join(", ", args);
            return (T)(object)made;
        }

        public void Call(string methodName, params object[] args) => Call<AndroidJavaObject>(methodName, args);

        /// <summary>Setters and putExtra keep their values and hand the object back.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "startActivity") Console.WriteLine("android: " + className + " started " + args[0]);
            else if (methodName == "putExtra") values[(string)args[0]] = args[1];
            else values[methodName] = args.Length == 1 ? args[0] : string.Join(", ", args);
            return (T)(object)this;
        }

        public override string ToString() => className + " {" + string.Join("; ", values.Select(v => v.Key + ": " + v.Value)) + "}";
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
