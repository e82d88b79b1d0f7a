// Plain stand-in for the Unity engine: stored settings, art, sound, camera, input and the device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Kept in a file outside the repo between runs; PLAYERPREFS or file names another place.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string path = Environment.GetEnvironmentVariable("PLAYERPREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "bumper", "playerprefs");

        public static string file
        {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            // Newlines become spaces, as each entry is one line of the file; Unity stores the
            // string unchanged.
            Set(key, value.Replace('\n', ' '));
        }
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// The game's art is not part of the project: each load gives a blank placeholder named by its path.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            return new T { name = path };
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
    }

    public class Animator : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// No device here: a vibration is only noted.
    /// </summary>
    public static class Handheld
    {
        public static int vibrations { get; private set; }

        public static void Vibrate()
        {
            vibrations++;
            Debug.Log("(the phone vibrates)");
        }
    }

    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius)
        {
            // editor drawing: nothing to draw here
        }
    }

    public class Camera : Behaviour
    {
        public const float screenWidth = 1080, screenHeight = 1920;
        public float orthographicSize = 5;

        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // The screen is fixed at 1080 by 1920 here, where Unity uses the real screen: with
            // orthographicSize 5 one pixel is 10/1920 units, and pixel (540, 960) maps to the
            // camera's own x and y.
            float unit = 2 * orthographicSize / screenHeight;
            return new Vector3(transform.position.x + (position.x - screenWidth / 2) * unit, transform.position.y + (position.y - screenHeight / 2) * unit, position.z);
        }
    }

    /// <summary>
    /// The pointer; the host's part sets it.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld;

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }
    }
}
