using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays sound effects on objects named "Audio" + clip name at the caller's transform, and the music
/// tracks; a muted SFX plays nothing.
/// </summary>
public class AudioManager : SingleTon<AudioManager>
{
	public bool MuteSFX;

	private bool _muteMusic;
	private AudioSource _music;
	private Dictionary<AudioClip, AudioSource> _continuous = new Dictionary<AudioClip, AudioSource>();

	public bool MuteMusic
	{
		get { return _muteMusic; }
		set
		{
			_muteMusic = value;
			if(_music != null)
				_music.mute = value;
		}
	}

	public AudioSource Play(AudioClip clip, Transform at)
	{
		return Play(clip, at, 1.0f);
	}

	public AudioSource Play(AudioClip clip, Transform at, float volume)
	{
		if(MuteSFX || clip == null)
			return null;
		GameObject obj = new GameObject("Audio" + clip.name);
		obj.transform.position = at.position;
		AudioSource source = obj.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.Play();
		Destroy(obj, clip.length);
		return source;
	}

	/// <summary>Plays the clip on an object that follows the transform.</summary>
	public AudioSource Play(AudioClip clip, Transform at, bool followTransform)
	{
		AudioSource source = Play(clip, at);
		if(source != null && followTransform)
			source.transform.parent = at;
		return source;
	}

	/// <summary>Called every frame: starts the clip only when it is not already playing.</summary>
	public void PlayContinuously(AudioClip clip, Transform at)
	{
		AudioSource source;
		if(clip == null || (_continuous.TryGetValue(clip, out source) && source != null && source.isPlaying))
			return;
		source = Play(clip, at);
		if(source != null)
			_continuous[clip] = source;
	}

	public void FadeToAudioSource(AudioSource from, AudioSource to)
	{
		if(from != null)
			from.Stop();
		if(to != null)
		{
			to.mute = _muteMusic;
			if(!to.isPlaying)
				to.Play();
		}
		_music = to;
	}
}
