/*
 * Plays the numbered clip of the system or game list through the AudioSource on its own object.
 * Awake keeps the newest instance in a static field, and a number outside a list throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectSound : MonoBehaviour
{
	public static EffectSound instance;

	[Header ("System Sound")]
	public List<AudioClip> SystemClips = new List<AudioClip> ();

	[Header ("Game Sound")]
	public List<AudioClip> GameClips = new List<AudioClip> ();

	void Awake()
	{
		instance = this;
	}

	public void SystemSound(int number)
	{
		GetComponent<AudioSource> ().PlayOneShot (SystemClips [number]);
	}

	public void GameSound(int number)
	{
		GetComponent<AudioSource> ().PlayOneShot (GameClips [number]);
	}
}
