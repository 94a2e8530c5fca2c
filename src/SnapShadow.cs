/*
 * Keeps a shadow object on the floor under its owner. It casts a ray 5 units down from the
 * position plus Offset against the Floor layer and drops the shadow to the hit height under the
 * owner. The shadow can be turned to face the surface normal and is nudged offsetZ along its own
 * forward axis. With no floor hit it is hidden.
 */
using UnityEngine;

public class SnapShadow : MonoBehaviour
{
    public GameObject Shadow;

    [Tooltip("Prevent shadow cliping in the floor")]
    public float offsetZ = 0.01f;

    public Vector3 Offset = Vector3.zero;
    public bool AffectOrientation = true;

    /// <summary>
    /// Shared by all instances and resolved once; -1 means not looked up yet.
    /// </summary>
    static int layerFloor = -1;

    private Vector3 lastPosition;

    void Start()
    {
        if (layerFloor == -1)
            layerFloor = LayerMask.GetMask("Floor");

        UpdateShadow();
    }

    private void Update()
    {
        if (transform.position != lastPosition)
            UpdateShadow();
    }

    void UpdateShadow()
    {
        RaycastHit hit;

        Ray r = new Ray(transform.position + Offset, Vector3.down);
        if (Physics.Raycast(r, out hit, 5f, layerFloor))
        {
            Shadow.SetActive(true);
            Shadow.transform.position = new Vector3(transform.position.x, hit.point.y, transform.position.z);

            if (AffectOrientation)
                Shadow.transform.rotation = Quaternion.LookRotation(hit.normal);

            Shadow.transform.Translate(0, 0, offsetZ, Space.Self);
        }
        else if (Shadow.activeInHierarchy == true)
            Shadow.SetActive(false);
    }
}
