/*
 * On enable, places the object at the main camera's top-right corner, pushes it 10 units along its
 * forward axis and scales it by aspect: 2.5 at 1.25, 3.2 at 1.6.
 */
using UnityEngine;

public class SnapInScreenCorner : MonoBehaviour {
    public float extX = 0f;
    public float extY = 0f;
    // Use this for initialization
    void OnEnable () {
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth, Camera.main.pixelHeight, Camera.main.nearClipPlane));
        transform.Translate(Vector3.forward * 10f);
        transform.localScale = Vector3.one * 2.5f * (Camera.main.aspect /1.25f) ;
	}
}
