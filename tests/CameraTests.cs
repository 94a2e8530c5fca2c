using UnityEngine;
using Xunit;

public class CameraTests : Scene
{
    Transform aim;

    CameraManager Rig(Vector3 target, float limit)
    {
        GameObject targetObject = Make("Target", target);
        targetObject.SetActive(true);
        GameObject go = Camera.main.gameObject;
        // The camera object is switched off while the manager is added and wired, so its Awake and
        // OnEnable wait for the SetActive(true) below, when the target, aim and limits are already
        // set.
        go.SetActive(false);
        aim = Make("Aim", Vector3.zero, go.transform).transform;
        CameraManager manager = go.AddComponent<CameraManager>();
        manager.target = targetObject.transform;
        manager.aim = aim;
        Set(manager, "_limitCornerBottomLeft", Make("BottomLeft", new Vector3(-limit, 0, -limit)).transform);
        Set(manager, "_limitCornerTopRight", Make("TopRight", new Vector3(limit, 0, limit + 20)).transform);
        Set(manager, "_radiusMaxFollow", 10f);
        Set(manager, "_radiusMaxSpeedFollow", 3f);
        Set(manager, "_speedFollowMin", 1f);
        Set(manager, "_speedFollowMax", 2f);
        Set(manager, "_zoomMax", 5f);
        Set(manager, "_zoomMinValue", 5f);
        Set(manager, "_zoomMaxValue", 8f);
        go.SetActive(true);
        return manager;
    }

    [Fact]
    public void AimEasesTowardTheTargetAndTheViewZoomsOut()
    {
        Rig(new Vector3(0, 0, 4), 50);
        Frames(10);

        // The target sits 4 ahead on z and the aim starts at 0, so a z between 0.5 and 1.5 after
        // ten frames shows easing rather than a jump; a size above 5.5 shows the view grew past
        // its _zoomMinValue of 5.
        Assert.InRange(aim.position.z, 0.5f, 1.5f);
        Assert.True(Camera.main.orthographicSize > 5.5f);
    }

    [Fact]
    public void ViewFallsBackInsideTheMapLimits()
    {
        Rig(new Vector3(40, 0, 0), 10);
        Frames(10);

        Camera camera = Camera.main;
        Assert.True(camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth, camera.pixelHeight, camera.nearClipPlane)).x < 10);
        // With the limit at 10 and the target at x 40, the top-right screen corner has to stay
        // left of x 10, and the size has to stay at the 5 of _zoomMinValue.
        Assert.Equal(5f, camera.orthographicSize);
    }

    [Fact]
    public void NearbyMagnetPullsTheAimHalfway()
    {
        CameraManager manager = Rig(Vector3.zero, 50);
        Set(manager, "_magnetArea", 5f);
        GameObject magnet = Make("Magnet", new Vector3(4, 0, 0));
        magnet.AddComponent<MagnetPoint>().rayon = 1f;
        magnet.SetActive(true);
        GameObject far = Make("Far magnet", new Vector3(-40, 0, 0));
        far.AddComponent<MagnetPoint>().rayon = 1f;
        far.SetActive(true);
        Frames(20);

        // Only the magnet at x 4 lies within the _magnetArea of 5 around the target at the origin,
        // and halfway from 0 to 4 gives the expected x of 2; the magnet at -40 must add no pull.
        Near(new Vector3(2, 0, 0), aim.position);
    }

    [Fact]
    public void SnapInScreenCornerSitsAtTheTopRightScaledByAspect()
    {
        Camera camera = Camera.main;
        GameObject go = Make("Corner", Vector3.zero);
        go.AddComponent<SnapInScreenCorner>();
        go.SetActive(true);

        Vector3 corner = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth, camera.pixelHeight, camera.nearClipPlane));
        Near(corner + new Vector3(0, 0, 10), go.transform.position);
        Near(Vector3.one * 2f * camera.aspect, go.transform.localScale);
    }

    [Fact]
    public void SheepSpriteFacesTheCameraMirroredToItsHeadingButNotWhileCarried()
    {
        Camera camera = Camera.main;
        Sheep sheep = MakeSheep(Vector3.zero);
        Transform visual = sheep.look.transform;
        sheep.transform.rotation = Quaternion.AngleAxis(-90, Vector3.up);
        Frames(1);

        Near(camera.transform.forward, visual.forward);
        Assert.True(visual.localScale.x < 0);

        sheep.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
        Frames(1);
        Assert.True(visual.localScale.x > 0);

        sheep.transform.rotation = Quaternion.AngleAxis(-90, Vector3.up);
        sheep.look.extendItForDirectionalSprites = false;
        Frames(1);
        Assert.True(visual.localScale.x > 0);
    }
}
