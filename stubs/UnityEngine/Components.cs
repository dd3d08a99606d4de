// Stand-in for Unity's animator, renderers, audio and UI (not Unity): written from the calls that the game's scripts make.
// The clips, controllers, art and sounds are not here: an Animator gets its states as a plain ordered list,
// renderers only hold what they would draw, and an AudioSource keeps what it played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public List<(string name, Func<Animator, bool> when)> states = new List<(string, Func<Animator, bool>)>();
		Dictionary<string, float> parameters = new Dictionary<string, float>();
		HashSet<string> triggers = new HashSet<string>();
		string state = "Idle";

		public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public void SetInteger(string name, int value) => parameters[name] = value;

		public void SetTrigger(string name)
		{
			parameters[name] = 1;
			triggers.Add(name);
		}

		public bool GetBool(string name) => GetFloat(name) != 0;
		public float GetFloat(string name) => parameters.TryGetValue(name, out float value) ? value : 0;
		public int GetInteger(string name) => (int)GetFloat(name);

		/// <summary>
		/// layerIndex is ignored here, and the state comes from the ordered list rather than from a
		/// controller's layers as in Unity.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

		internal void ChooseState()
		{
			state = states.FirstOrDefault(s => s.when(this)).name ?? "Idle";
			foreach (string trigger in triggers)
			{
				parameters.Remove(trigger);
			}
			triggers.Clear();
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string state;

		internal AnimatorStateInfo(string state)
		{
			this.state = state;
		}

		public bool IsName(string name) => state == name;
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class MeshRenderer : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public List<AudioClip> played = new List<AudioClip>();
		/// <summary>
		/// This is always false here, unlike Unity, where it is true while a clip plays.
		/// </summary>
		public bool isPlaying => false;

		public void Play() => played.Add(clip);

		public void PlayOneShot(AudioClip clip) => played.Add(clip);
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			Action calls;

			public void AddListener(Action call) => calls += call;

			public void Invoke() => calls?.Invoke();
		}
	}
}
