/*
 * Plays a named clip on this object's AudioSource by searching a list of name and clip entries.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class SoundBank : MonoBehaviour
{
	public List<myBank> bank;
	private AudioSource audioSource;

	void Start()
	{
		audioSource = GetComponent<AudioSource> ();
	}

	public void PlayAudio(string name)
	{
		for (int i = 0; i < bank.Count; i++ ) {
			// The first match is played; an unknown name plays nothing.
			if(bank[i].name == name)
			{
				audioSource.clip = bank[i].clip;
				audioSource.Play();
				return;
			}
		}
	}
}
