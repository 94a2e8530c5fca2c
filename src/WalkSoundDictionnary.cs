/*
 * Pairs a footstep clip with the navmesh area mask value that selects it.
 */
using UnityEngine;

[System.Serializable]
public class WalkSoundDictionnary
{
	public AudioClip clip;
	public int areaMask;
}
