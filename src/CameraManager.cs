/*
 * Drives an orthographic camera rig that follows a target through an aim point, zooms with their
 * distance, bends toward nearby magnet points and stays inside two limit corners. Each frame
 * UpdateMagnets runs first, and its result tells UpdatePositionSize to skip the soft follow.
 * UpdatePositionSize moves the aim, eases Camera.main's size and places the rig. It then undoes
 * the frame's move and zoom if the projected view leaves the limits.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public Transform target;
    public Transform aim;

    [SerializeField] private Transform _limitCornerTopRight;
    [SerializeField] private Transform _limitCornerBottomLeft;
    /// <summary>
    /// Target–aim distances: the aim is clamped beyond _radiusMaxFollow, and follow speed ramps
    /// from _radiusMinFollow up to _radiusMaxSpeedFollow.
    /// </summary>
    [SerializeField] private float _radiusMinFollow = 1f;
    [SerializeField] private float _radiusMaxFollow = 1f;
    [SerializeField] private float _radiusMaxSpeedFollow = 1f;
    [SerializeField] private Transitions _transitionFollow;
    [SerializeField] private float _speedFollowMax;
    [SerializeField] private float _speedFollowMin;

    [SerializeField] private float _zoomMin = 1f;
    [SerializeField] private float _zoomMax= 1f;
    [SerializeField] private float _zoomMinValue;
    [SerializeField] private float _zoomMaxValue;
    [SerializeField] private Transitions _transitionZoom;
    [SerializeField] private float _zoomSpeed;
    [SerializeField] private bool _lookZoomOnFollow;

    /// <summary>
    /// Extra reach beyond a magnet's rayon within which it pulls the aim.
    /// </summary>
    [SerializeField] private float _magnetArea = 1f;

    private float targetSpeed;
    private Vector3 targetSpeedPreviousPosition;
    private Vector3 distWithAim;
    private Vector3 aimSpeedPreviousPosition;
    private float aimSpeed;

    private MagnetPoint[] magnets;
    private List<MagnetPoint> currentMagnets;

    private enum Transitions { learp, linear }

	void Start ()
    {
        // Offset kept fixed; every placement puts the rig at an aim point minus this offset on x
        // and z, keeping its own height.
        distWithAim = aim.transform.position - transform.position;

        targetSpeedPreviousPosition = target.transform.position;
        aimSpeedPreviousPosition = aim.transform.position;

        // Magnets are gathered once, so MagnetPoints appearing later are ignored.
        magnets = FindObjectsOfType<MagnetPoint>();
        currentMagnets = new List<MagnetPoint>();

        backupPosition = aim.position;
    }

    void Update ()
    {
        UpdatePositionSize(UpdateMagnets());
    }

    bool UpdateMagnets()
    {
        currentMagnets.Clear();

        Vector3 total = target.position;
        for (int i = 0; i < magnets.Length; ++i)
        {
            // A magnet counts when the aim is within _magnetArea of its edge, its centre distance
            // minus rayon.
            if (Vector3.Distance(aim.position, magnets[i].transform.position) - magnets[i].rayon < _magnetArea)
            {
                currentMagnets.Add(magnets[i]);
                total += magnets[i].transform.position;
            }
        }

        if(currentMagnets.Count == 0)
        {
            return false;
        }
        // The target is part of the average, hence magnets plus one; target (0,0,0) and one magnet
        // (4,0,0) give (2,0,0).
        total /= currentMagnets.Count + 1;

        Vector3 vec = total - aim.position;
        // Farther than one unit, step toward the average at 5 units per second; closer, snap onto
        // it.
        if (vec.magnitude > 1f)
        {
            total = vec.normalized * 5f * Time.deltaTime + aim.position;
        }
        else
        {
            total = vec + aim.position;
        }

        transform.position = new Vector3(total.x - distWithAim.x, transform.position.y, total.z - distWithAim.z);

        return true;
    }

    void UpdatePositionSize(bool applyFollow)
    {
        Vector3 posC = target.transform.position;
        Vector3 posA = aim.position;
        Vector3 toTarget = posC - posA;
        float dist = toTarget.magnitude;
        float size = Camera.main.orthographicSize;

        targetSpeed = Vector3.Distance(targetSpeedPreviousPosition, posC) / Time.deltaTime;
        aimSpeedPreviousPosition = aim.transform.position;

        if (dist > _radiusMaxFollow)
        {
            // Moving by toTarget × (1 − R/dist) leaves the target exactly R away; dist 5 and R 2
            // move the aim 3 units.
            posA += toTarget * (1 - _radiusMaxFollow / dist);
        }
        else if(!applyFollow && dist > _radiusMinFollow)
        {
            // Skipped while a magnet is active; t ramps from 0 at _radiusMinFollow to 1 at
            // _radiusMaxSpeedFollow, so radii 1 and 3 with dist 2 give t 0.5.
            float t;
            if(dist > _radiusMaxSpeedFollow)
            {
                t = 1;
            }
            else
            {
                t = (dist - _radiusMinFollow) / (_radiusMaxSpeedFollow - _radiusMinFollow);
            }

            float speed;
            if (_transitionFollow == Transitions.linear)
            {
                speed = (_speedFollowMax - _speedFollowMin) * t + _speedFollowMin;
            }
            else
            {
                speed = Mathf.Lerp(_speedFollowMin, _speedFollowMax, t);
            }

            posA += toTarget.normalized * speed * Time.deltaTime; 
        }

        if (dist > _zoomMin)
        {
            float t;
            if (dist > _zoomMax)
            {
                t = 1;
            }
            else
            {
                t = (dist - _zoomMin) / (_zoomMax - _zoomMin);
            }

            float zoomValue = 0;
            if (_transitionZoom == Transitions.linear)
            {
                zoomValue = (_zoomMaxValue - _zoomMinValue) * t + _zoomMinValue;
            }
            else
            {
                zoomValue = Mathf.Lerp(_zoomMinValue, _zoomMaxValue, t);
            }

            // Closes about 2 × deltaTime of the gap to the target size each frame.
            Camera.main.orthographicSize += (zoomValue - Camera.main.orthographicSize) * 2 * Time.deltaTime;
        }
        else if(Camera.main.orthographicSize != _zoomMinValue)
        {
            Camera.main.orthographicSize += (_zoomMinValue - Camera.main.orthographicSize) * 2 * Time.deltaTime;
        }

        transform.position = new Vector3(posA.x - distWithAim.x, transform.position.y, posA.z - distWithAim.z);

        // Projects the screen corners at the near plane onto height zero: with pitch x, a point at
        // height y lands tan(90 − x) × y further along z.
        Vector3 camPosCorner = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, Camera.main.nearClipPlane));
        Vector3 projectionBottomLeft = new Vector3(camPosCorner.x, 0, Mathf.Tan((90 - transform.rotation.eulerAngles.x) * Mathf.Deg2Rad) * camPosCorner.y + camPosCorner.z);
        camPosCorner = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth, Camera.main.pixelHeight, Camera.main.nearClipPlane));
        Vector3 projectionTopRight = new Vector3(camPosCorner.x, 0, Mathf.Tan((90 - transform.rotation.eulerAngles.x) * Mathf.Deg2Rad) * camPosCorner.y + camPosCorner.z);
        bool cornerOut = false;
        // The negated tests also flag a corner exactly on a limit; backupPosition takes the aim's
        // x only when the aim moved back inward from the breached side.
        if (!(projectionBottomLeft.x > _limitCornerBottomLeft.position.x) || !(projectionTopRight.x < _limitCornerTopRight.position.x))
        {
            cornerOut = true;
            if(projectionBottomLeft.x < _limitCornerBottomLeft.position.x && aim.position.x > backupPosition.x || projectionTopRight.x > _limitCornerTopRight.position.x && aim.position.x < backupPosition.x)
            {
                backupPosition.x = aim.position.x;
            }
        }
        if (!(projectionBottomLeft.z > _limitCornerBottomLeft.position.z) || !(projectionTopRight.z < _limitCornerTopRight.position.z))
        {
            if (projectionBottomLeft.z < _limitCornerBottomLeft.position.z && aim.position.z > backupPosition.z || projectionTopRight.z > _limitCornerTopRight.position.z && aim.position.z < backupPosition.z)
            {
                backupPosition.z = aim.position.z;
            }

            // With only z breached, x stays free to follow the aim.
            if (!cornerOut)
            {
                backupPosition.x = aim.position.x;
            }

            cornerOut = true;
        }
        else if (cornerOut)
        {
            backupPosition.z = aim.position.z;
        }


        // Out of bounds, the rig returns to backupPosition and the size read at frame start is
        // restored; otherwise backupPosition tracks the aim.
        if (cornerOut)
        {
            transform.position = new Vector3(backupPosition.x - distWithAim.x, transform.position.y, backupPosition.z - distWithAim.z);

            Camera.main.orthographicSize = size;
        }
        else
        {
            backupPosition = aim.position;
        }

        targetSpeedPreviousPosition = target.transform.position;
        aimSpeed = Vector3.Distance(aimSpeedPreviousPosition, posA) / Time.deltaTime;
    }

    public float coef;
    Vector3 backupPosition;
}
