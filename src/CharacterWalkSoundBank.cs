/*
 * Plays a footstep clip chosen by the navmesh area under the object, at a random pitch of 1 ±
 * pitchCoef.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class CharacterWalkSoundBank : MonoBehaviour {

	public List<WalkSoundDictionnary> dictionnary;

	private NavMeshAgent agent;
	private AudioSource audio;

	[Tooltip("1 + Random(-pitchCoef, pitchCoef) = new pitch")]
	public float pitchCoef = 0.2f;

	// Use this for initialization
	void Start () {
		agent = transform.parent.GetComponent<NavMeshAgent>();
		audio = GetComponent<AudioSource> ();
	}

	public void PlayWalkSound()
	{
		NavMeshHit hit;
		// Samples within 1 unit; the mask is compared for exact equality, the first matching entry
		// wins, and no match only logs an error.
		NavMesh.SamplePosition (transform.position, out hit, 1f, NavMesh.AllAreas);
		int areaMask = hit.mask;

		for (int i = 0; i < dictionnary.Count; ++i) {
			if (dictionnary [i].areaMask == areaMask) {
				audio.clip = dictionnary [i].clip;
				audio.pitch = 1 + UnityEngine.Random.Range (-pitchCoef, pitchCoef);
				audio.Play ();
				return;
			}
		}

		Debug.LogError ("Can't find the current clip, for areaMask " + areaMask);
	}
}
