/*
 * Static helpers for finding objects, raycasting and playing sounds; the sound player goes through
 * GetOrAddComponent, so each owner reuses one AudioSource.
 */
using UnityEngine;

public static class GlobalHelper
{
	/// <summary>The first descendant of root with that name, or null.</summary>
	public static GameObject FindChildGameObject(Transform root, string name, bool includeInactive = false)
	{
		// Depth-first: a child's whole subtree is searched before its next sibling, and an
		// inactive child is skipped with its subtree unless includeInactive is set.
		foreach(Transform child in root)
		{
			if(!includeInactive && !child.gameObject.activeSelf)
				continue;
			if(child.name == name)
				return child.gameObject;
			GameObject found = FindChildGameObject(child, name, includeInactive);
			if(found != null)
				return found;
		}
		return null;
	}

	public static void PlayAudioClipIfNotPlaying(Component owner, AudioClip clip)
	{
		AudioSource source = GetOrAddComponent<AudioSource>(owner.transform);
		// A clip still playing is not cut off; the new one is dropped.
		if(source.isPlaying)
			return;
		source.clip = clip;
		source.mute = SingleTon<AudioManager>.Instance.MuteSFX;
		source.Play();
	}

	/// <summary>The transform the ray from "from" along dir first hits within dist, or null.</summary>
	public static Transform GetRayCastTranasfom(Transform from, Vector3 dir, float dist)
	{
		RaycastHit hit;
		if(Physics.Raycast(from.position, dir, out hit, dist))
			return hit.transform;
		return null;
	}

	public static T GetOrAddComponent<T>(Transform target) where T : Component
	{
		T component = target.GetComponent<T>();
		if(component == null)
			component = target.gameObject.AddComponent<T>();
		return component;
	}
}
