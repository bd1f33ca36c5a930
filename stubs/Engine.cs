// Stand-in for the Unity engine: the 2D body, sounds, vibration, animations, stored preferences,
// the UI image and text, and the scene manager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
        // The force held for the next physics step, which the host applies and clears.
        public Vector2 heldForce;

        public void AddRelativeForce(Vector2 force) => heldForce = new Vector2(heldForce.x + force.x, heldForce.y + force.y);
    }

    public class Collision2D
    {
        public readonly GameObject gameObject;

        public Collision2D(GameObject gameObject) => this.gameObject = gameObject;
    }

    // Where the host shows each sound, vibration and animation as it happens.
    public static class Trace
    {
        public static Action<string> Show = _ => { };
    }

    public class AudioSource : Component
    {
        public void Play() => Trace.Show("sound " + gameObject.name);
    }

    public static class Handheld
    {
        public static void Vibrate() => Trace.Show("vibrate");
    }

    public class Animator : Component
    {
        public string state = "";
        // The host advances it; a clip lasts one second.
        public float normalizedTime;

        public void Play(string stateName)
        {
            if (stateName != state)
            {
                state = stateName;
                normalizedTime = 0;
                Trace.Show("animation " + stateName);
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state, normalizedTime);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        public readonly float normalizedTime;

        public AnimatorStateInfo(string state, float normalizedTime)
        {
            this.state = state;
            this.normalizedTime = normalizedTime;
        }

        public bool IsName(string name) => name == state;
    }

    // Kept in PlayerPrefs.txt, a line of key=value each, in the folder the game runs in.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key) => Values.TryGetValue(key, out var value) && int.TryParse(value, out var number) ? number : 0;
        public static string GetString(string key) => Values.TryGetValue(key, out var value) ? value : "";
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static void SetString(string key, string value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();
        public static void Save() => File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
    }

    // A blank placeholder for a picture: only its name.
    public class Sprite
    {
        public readonly string name;

        public Sprite(string name) => this.name = name;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    // The scripts import this namespace and call nothing in it.
    public static class SceneManager
    {
    }
}
