// Stand-in for the Unity engine's renderers, materials, effects, audio and UI (UnityEngine.UI):
// Unity can't be had here. Nothing is drawn; the state a renderer would draw is kept, and the
// speaker prints one line naming each clip that starts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public int renderQueue = 2000;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            renderQueue = source.renderQueue;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[1];
        bool ownMaterials;

        public Material sharedMaterial
        {
            get { return sharedMaterials.FirstOrDefault(); }
            set { sharedMaterials[0] = value; }
        }

        /// <summary>This renderer's own copies of its shared materials, made on first read.</summary>
        public Material[] materials
        {
            get
            {
                if (!ownMaterials)
                    sharedMaterials = sharedMaterials.Select(m => m == null ? null : new Material(m)).ToArray();
                ownMaterials = true;
                return sharedMaterials;
            }
        }

        public Material material
        {
            get { return materials.FirstOrDefault(); }
            set { materials[0] = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
    }

    public class Animation : Behaviour
    {
        /// <summary>The clip last played.</summary>
        public string playing;

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        internal static readonly List<AudioSource> playing = new List<AudioSource>();

        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public float time;
        public bool isPlaying => playing.Contains(this);

        public void Play()
        {
            time = 0;
            if (!isPlaying)
                playing.Add(this);
            Console.WriteLine("Speaker: " + clip.name);
        }

        public void Stop() => playing.Remove(this);

        /// <summary>Each frame: a playing source stops at its clip's end unless it loops.</summary>
        internal static void Advance()
        {
            foreach (AudioSource s in playing.ToArray())
            {
                s.time += Time.deltaTime;
                if (s.time < s.clip.length)
                    continue;
                if (s.loop)
                    s.time -= s.clip.length;
                else
                    s.Stop();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
