// Stand-in for the Unity engine's renderers, cameras, screen, animator and audio: Renderer.isVisible against
// the main camera's orthographic view, Animator parameters kept so they can be read back, and played sounds
// printed (the speaker's stand-in).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;

        public bool isVisible
        {
            get
            {
                Camera main = Camera.main;
                // Tests only the object's position against the main camera's viewport; Unity
                // reports whether the renderer's bounds are in view of any camera, scene view
                // included.
                if (!enabled || !gameObject.activeInHierarchy || main == null) return false;
                Vector3 p = main.WorldToScreenPoint(transform.position);
                Rect r = main.rect;
                return p.x >= r.x * Screen.width && p.x <= (r.x + r.width) * Screen.width && p.y >= r.y * Screen.height && p.y <= (r.y + r.height) * Screen.height;
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720, where Unity reports the real window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main { get { return Engine.Find<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float halfHeight = orthographicSize, halfWidth = halfHeight * Screen.width * rect.width / (Screen.height * rect.height);
            Vector3 d = position - transform.position;
            return new Vector3((rect.x + (d.x / halfWidth + 1) / 2 * rect.width) * Screen.width,
                (rect.y + (d.y / halfHeight + 1) / 2 * rect.height) * Screen.height, d.z);
        }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        /// <summary>
        /// A trigger stays set until ResetTrigger; Unity clears it when a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = 1; }
        public void ResetTrigger(string name) { parameters[name] = 0; }
        public void SetBool(string name, bool value) { parameters[name] = value ? 1 : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        // A trigger reads as a bool: true while it is set.
        public bool GetBool(string name) { return GetFloat(name) != 0; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out float v) ? v : 0; }
        public int GetInteger(string name) { return (int)GetFloat(name); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            if (clip != null && AudioListener.volume > 0) Console.WriteLine("sound: " + clip.name);
        }

        public void Pause() { isPlaying = false; }
    }
}
