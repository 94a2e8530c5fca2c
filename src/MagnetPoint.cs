using UnityEngine;

/// <summary>
/// A point that pulls the camera when its aim comes near.
/// </summary>
public class MagnetPoint : MonoBehaviour
{
    // Radius of the pull.
    public float rayon;
}
