using System;
using UnityEngine;

// A named set of sound clips on an object (weapon, voice, UI sounds): Play starts one of a name's clips on a new audio object.
public class SoundSet : MonoBehaviour
{
	/// <summary>
	/// Serializable lets Unity save the sounds array and edit it in the Inspector as name and clip
	/// entries.
	/// </summary>
	[Serializable]
	public class Sound
	{
		public string name;
		public AudioClip[] clips;
	}

	public Sound[] sounds;
	/// <summary>
	/// Seconds before a one-shot's audio object is destroyed, whether or not its clip has finished.
	/// A clip longer than this is cut off.
	/// </summary>
	public float oneShotLife = 3f;

	AudioSource Create(string soundName, Transform parent, Vector3 position)
	{
		GameObject go = new GameObject("Sound_" + soundName);
		go.transform.parent = parent;
		go.transform.position = position;
		AudioSource source = go.AddComponent<AudioSource>();
		// a name without clips plays silence: callers keep and destroy the source
		Sound s = Array.Find(sounds, x => x.name == soundName && x.clips.Length > 0);
		// With int bounds, Random.Range excludes the maximum, so any index from 0 to Length - 1
		// can be picked.
		if (s != null) source.clip = s.clips[UnityEngine.Random.Range(0, s.clips.Length)];
		source.Play();
		return source;
	}

	public AudioSource Play(string soundName, GameObject target)
	{
		// The source is parented to the target, so the sound moves with it and is destroyed along
		// with it.
		AudioSource source = Create(soundName, target.transform, target.transform.position);
		Destroy(source.gameObject, oneShotLife);
		return source;
	}

	public AudioSource Play(string soundName, Vector3 position)
	{
		// With no parent, the sound stays at this point even if whatever caused it moves away.
		AudioSource source = Create(soundName, null, position);
		Destroy(source.gameObject, oneShotLife);
		return source;
	}

	// kept until the caller destroys its object
	public AudioSource PlayLoop(string soundName, GameObject target)
	{
		AudioSource source = Create(soundName, target.transform, target.transform.position);
		source.loop = true;
		return source;
	}
}
