/*
 * Serializable pair of a name and an audio clip, editable in the Inspector wherever a field of
 * this type is serialized.
 */
using UnityEngine;
using System;

[System.Serializable]
public class myBank
{
    public string name;
    public AudioClip clip;
}
