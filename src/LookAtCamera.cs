using UnityEngine;

/// <summary>
/// Turns a sprite to face the main camera, mirrored when its parent heads to the camera's left.
/// </summary>
public class LookAtCamera : MonoBehaviour
{
    public bool extendItForDirectionalSprites = true;

    void LateUpdate()
    {
        RefreshCameraOrientation();
    }

    public void RefreshCameraOrientation()
    {
        Transform cam = Camera.main.transform;
        transform.rotation = cam.rotation;

        Vector3 scale = transform.localScale;
        scale.x = Mathf.Abs(scale.x);
        if (extendItForDirectionalSprites && Vector3.Dot(transform.parent.forward, cam.right) < 0)
            scale.x = -scale.x;
        transform.localScale = scale;
    }
}
