using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.draritec.lib {
	/// <summary>
	/// Plays the clips of Resources "Sounds/NAME" by name, or one member of a group at random, on the
	/// sources of a hidden object that lives across scenes. One music track plays at a time, looped.
	/// </summary>
	public class Sounds : MonoBehaviour {
		public static float musicCrossFadeIn;
		public static float musicCrossFadeOut;

		static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
		static readonly Dictionary<string, float> volumes = new Dictionary<string, float>();
		static readonly HashSet<string> music = new HashSet<string>();
		static readonly Dictionary<string, List<string>> groups = new Dictionary<string, List<string>>();
		static string currentMusic;
		static Sounds inst;

		class Fade {
			public AudioSource source;
			public float from, to, duration, elapsed;
			public bool stop;
		}

		readonly Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();
		readonly Dictionary<AudioSource, Action> completions = new Dictionary<AudioSource, Action>();
		readonly List<Fade> fades = new List<Fade>();

		public static void Register(string name) {
			clips[name] = Resources.Load<AudioClip>("Sounds/" + name);
			volumes[name] = 1f;
		}

		public static void RegisterMusic(string name, float volume) {
			Register(name);
			volumes[name] = volume;
			music.Add(name);
		}

		public static void RegisterGroup(string name, List<string> members) {
			groups[name] = members;
		}

		/// <summary>
		/// Logs each group member that was never registered and each clip that did not load.
		/// </summary>
		public static void ReportErrors() {
			foreach (KeyValuePair<string, List<string>> group in groups) {
				foreach (string member in group.Value) {
					if (!clips.ContainsKey(member)) {
						Debug.LogError("Sounds: group " + group.Key + " names " + member + ", which is not registered");
					}
				}
			}
			foreach (KeyValuePair<string, AudioClip> clip in clips) {
				if (clip.Value == null) {
					Debug.LogError("Sounds: " + clip.Key + " did not load");
				}
			}
		}

		/// <summary>
		/// onComplete runs when the clip ends by itself, not when it is stopped. Music cross-fades
		/// from the track before it and loops.
		/// </summary>
		public static void Play(string name, float volume = 1f, bool loop = false, Action onComplete = null) {
			if (groups.ContainsKey(name)) {
				List<string> members = groups[name];
				Play(members[UnityEngine.Random.Range(0, members.Count)], volume, loop, onComplete);
				return;
			}
			if (!clips.ContainsKey(name)) {
				Debug.LogError("Sounds: " + name + " is not registered");
				return;
			}
			AudioSource source = Source(name);
			inst.completions.Remove(source);
			if (music.Contains(name)) {
				if (currentMusic != null && currentMusic != name) {
					inst.FadeTo(Source(currentMusic), 0f, musicCrossFadeOut, true);
				}
				currentMusic = name;
				source.loop = true;
				if (!source.isPlaying) {
					source.volume = 0f;
					source.Play();
				}
				inst.FadeTo(source, volumes[name] * volume, musicCrossFadeIn, false);
				return;
			}
			inst.fades.RemoveAll(fade => fade.source == source);
			source.volume = volumes[name] * volume;
			source.loop = loop;
			source.Play();
			if (onComplete != null) {
				inst.completions[source] = onComplete;
			}
		}

		/// <summary>
		/// Ramps the sound down to silence over seconds, then stops it.
		/// </summary>
		public static void FadeOut(string name, float seconds) {
			if (inst != null && inst.sources.ContainsKey(name)) {
				inst.FadeTo(inst.sources[name], 0f, seconds, true);
			}
		}

		/// <summary>
		/// Stops the sound, or every member of the group, without its completion callback.
		/// </summary>
		public static void Stop(string name) {
			if (groups.ContainsKey(name)) {
				foreach (string member in groups[name]) {
					Stop(member);
				}
			}
			else if (inst != null && inst.sources.ContainsKey(name)) {
				inst.Cut(inst.sources[name]);
			}
		}

		static AudioSource Source(string name) {
			if (inst == null) {
				GameObject go = new GameObject("[Sounds]");
				DontDestroyOnLoad(go);
				inst = go.AddComponent<Sounds>();
			}
			if (!inst.sources.ContainsKey(name)) {
				AudioSource source = inst.gameObject.AddComponent<AudioSource>();
				source.clip = clips[name];
				inst.sources[name] = source;
			}
			return inst.sources[name];
		}

		void FadeTo(AudioSource source, float to, float duration, bool stop) {
			fades.RemoveAll(fade => fade.source == source);
			fades.Add(new Fade { source = source, from = source.volume, to = to, duration = duration, stop = stop });
		}

		void Cut(AudioSource source) {
			source.Stop();
			completions.Remove(source);
			fades.RemoveAll(fade => fade.source == source);
		}

		void Update() {
			foreach (Fade fade in fades.ToArray()) {
				fade.elapsed += Time.deltaTime;
				fade.source.volume = Mathf.Lerp(fade.from, fade.to, fade.duration > 0f ? fade.elapsed / fade.duration : 1f);
				if (fade.elapsed >= fade.duration) {
					fades.Remove(fade);
					if (fade.stop) {
						Cut(fade.source);
					}
				}
			}
			foreach (KeyValuePair<AudioSource, Action> completion in new List<KeyValuePair<AudioSource, Action>>(completions)) {
				if (!completion.Key.isPlaying && completions.Remove(completion.Key)) {
					completion.Value();
				}
			}
		}
	}
}
