using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shepherd's whistle: a tap makes every free sheep within radius follow the shepherd.
/// </summary>
public class Whistle : Touchable
{
    public float radius;
    public List<Sheep> followers = new List<Sheep>();

    public override void OnTouch()
    {
        Sheep[] sheeps = FindObjectsOfType<Sheep>();
        for (int i = 0; i < sheeps.Length; i++)
        {
            if (Vector3.Distance(transform.position, sheeps[i].transform.position) <= radius && sheeps[i].AvailableForWhitle())
            {
                sheeps[i].AttachTo(gameObject, this);
                followers.Add(sheeps[i]);
            }
        }
    }

    public override void OnRelease()
    {
    }

    /// <summary>
    /// Called by the sheep when it stops following.
    /// </summary>
    public void ReleaseSheep(Sheep sheep)
    {
        followers.Remove(sheep);
    }
}
