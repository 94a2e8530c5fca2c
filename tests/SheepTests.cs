/*
 * Drives sheep through their states: waiting and grazing, following a whistle, fleeing a scare
 * zone, sleeping far from an aim, drifting in a river, and ground and fire particle effects. Each
 * test builds sheep with MakeSheep, steps frames, and reads the public status field st along with
 * the animator, rigidbody, audio and particle emission. WaitWhile caps each wait at 300 frames, so
 * a state that never ends makes the next assert fail rather than the test hang.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SheepTests : Scene
{
    /// <summary>
    /// A curve that is zero throughout: sheep given it do not move while grazing, so position
    /// checks see only outside influences.
    /// </summary>
    static readonly AnimationCurve still = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));

    static void WaitWhile(Sheep sheep, Sheep.Statut status)
    {
        // At most 300 frames, 15 s at the default 0.05 s step; on timeout it returns quietly and
        // the caller's assert reports the failure.
        for (int i = 0; i < 300 && sheep.st == status; i++)
            Frames(1);
    }

    Whistle Shepherd(Vector3 position)
    {
        GameObject go = Make("Shepherd", position);
        Whistle whistle = go.AddComponent<Whistle>();
        // With a 5 m radius, a sheep 2 m away is in reach and one 20 m away is not.
        whistle.radius = 5f;
        go.SetActive(true);
        return whistle;
    }

    [Fact]
    public void FreeSheepWaitsThenGrazesAlongItsCurveThenWaitsAgain()
    {
        Sheep sheep = MakeSheep(Vector3.zero);
        Frames(1);
        // Right after spawning, a free sheep waits; the wait ends on its own within 300 frames and
        // grazing follows.
        Assert.Equal(Sheep.Statut.Waiting, sheep.st);

        WaitWhile(sheep, Sheep.Statut.Waiting);
        Assert.Equal(Sheep.Statut.Pasture, sheep.st);
        Vector3 start = sheep.transform.position;
        Frames(20);
        // The animator's speed parameter is positive mid-graze, taken from the 0 to 2 to 0 curve.
        Assert.True(sheep.animator.GetFloat("speed") > 0);

        WaitWhile(sheep, Sheep.Statut.Pasture);
        Assert.Equal(Sheep.Statut.Waiting, sheep.st);
        // The curve's area is 2 m, spread by plus or minus 20 percent.
        Assert.InRange(Vector3.Distance(start, sheep.transform.position), 1.5f, 2.5f);
    }

    [Fact]
    public void WhistleMakesFreeSheepAroundFollowUntilAStopZone()
    {
        Sheep near = MakeSheep(new Vector3(2, 0.5f, 0));
        Sheep far = MakeSheep(new Vector3(20, 0.5f, 0));
        Whistle whistle = Shepherd(new Vector3(0, 0.5f, 0));
        Frames(1);

        // A tap enlists only free sheep within the radius, and followers lists them.
        Tap(whistle.gameObject);
        Assert.Equal(Sheep.Statut.Follow, near.st);
        Assert.NotEqual(Sheep.Statut.Follow, far.st);
        Assert.Equal(new List<Sheep> { near }, whistle.followers);

        // The shepherd moves 0.1 m along z per frame for 20 frames, 2 m in all, and the follower
        // should pass z = 1.
        for (int i = 0; i < 20; i++)
        {
            whistle.transform.position += new Vector3(0, 0, 0.1f);
            Frames(1);
        }
        Assert.Equal(Sheep.Statut.Follow, near.st);
        Assert.True(near.transform.position.z > 1f);

        // A stop zone placed on the follower ends the follow within one frame and removes it from
        // followers.
        Zone<SheepStopFollow>(near.transform.position).gameObject.SetActive(true);
        Frames(1);
        Assert.Equal(Sheep.Statut.Waiting, near.st);
        Assert.Empty(whistle.followers);
    }

    [Fact]
    public void FollowerLeavesALeaderTooFarOrStillTooLongAndWhistleSkipsBusySheep()
    {
        Sheep still = MakeSheep(new Vector3(1, 0.5f, 0));
        Sheep left = MakeSheep(new Vector3(-1, 0.5f, 0));
        Sheep penned = MakeSheep(new Vector3(0, 0.5f, 1));
        Whistle whistle = Shepherd(new Vector3(0, 0.5f, 0));
        Frames(1);
        // penned is set to Enclos after the first frame, so the tap must skip it and enlist only
        // the other 2.
        penned.st = Sheep.Statut.Enclos;
        Tap(whistle.gameObject);
        Assert.Equal(Sheep.Statut.Enclos, penned.st);
        Assert.Equal(2, whistle.followers.Count);

        // The shepherd stands still: at 90 frames (4.5 s) the sheep still follows, by 110 frames
        // (5.5 s) it has given up and waits.
        Frames(90);
        Assert.Equal(Sheep.Statut.Follow, still.st);
        Frames(20);
        Assert.Equal(Sheep.Statut.Waiting, still.st);

        Tap(whistle.gameObject);
        Assert.Equal(Sheep.Statut.Follow, left.st);
        // Moving the whistle 10 m away drops its followers within one frame, leaving the list
        // empty.
        whistle.transform.position = new Vector3(0, 0.5f, 10);
        Frames(1);
        Assert.Equal(Sheep.Statut.Waiting, left.st);
        Assert.Empty(whistle.followers);
    }

    [Fact]
    public void ScareZoneMakesTheSheepJumpBleatAndRunAwayForAWhile()
    {
        AudioClip bleat = new AudioClip { name = "bleat" };
        Sheep sheep = MakeSheep(new Vector3(0, 0.5f, 0), s =>
        {
            s.sheepAfraid = bleat;
            s.timeEscaping = 1f;
            s.speedOnEscape = 3f;
        });
        // A 2 m trigger centred 2 m ahead in z overlaps the sheep's collider at the origin.
        Zone<SheepEscape>(new Vector3(0, 0.5f, 2), 2f).gameObject.SetActive(true);
        Frames(1);

        Assert.Equal(Sheep.Statut.RunAway, sheep.st);
        // Upward velocity shows the jump, and OneShot finds a source playing the bleat.
        Assert.True(sheep.GetComponent<Rigidbody>().velocity.y > 0);
        Assert.NotNull(OneShot(bleat));
        Frames(10);
        // After 10 frames (0.5 s) the sheep is past z = -1, away from the zone; by 22 frames (1.1
        // s), beyond timeEscaping of 1 s, it waits again.
        Assert.True(sheep.transform.position.z < -1f);
        Frames(12);
        Assert.Equal(Sheep.Statut.Waiting, sheep.st);
    }

    [Fact]
    public void SheepFarFromTheAimSleepAndWakeWhenItComesNear()
    {
        Sheep sheep = MakeSheep(Vector3.zero);
        GameObject aim = Make("Aim", new Vector3(20, 0, 0));
        aim.SetActive(true);
        GameObject go = Make("SleepMode", Vector3.zero);
        SheepSleepMode sleep = go.AddComponent<SheepSleepMode>();
        sleep.Aim = aim;
        sleep.distance = 10f;
        go.SetActive(true);

        // No frame is stepped: activating the sleep mode alone disables a sheep 20 m from the aim,
        // beyond the 10 m distance, and hides its visual child.
        Assert.False(sheep.enabled);
        Assert.False(sheep.animator.gameObject.activeSelf);

        // At 5 m the sheep is within distance, and one frame wakes it.
        aim.transform.position = new Vector3(5, 0, 0);
        Frames(1);
        Assert.True(sheep.enabled);
        Assert.True(sheep.animator.gameObject.activeSelf);
    }

    [Fact]
    public void RiverCarriesWaitingSheepDownstream()
    {
        Sheep sheep = MakeSheep(new Vector3(0, 0.5f, 0), s => s.SpeedPaturage = still);
        GameObject go = Make("River", Vector3.zero);
        // Rotating 90 degrees about y lays the 20 m length along world z; the asserted drift is
        // along +x, the rotated box's forward axis.
        go.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
        BoxCollider water = go.AddComponent<BoxCollider>();
        water.size = new Vector3(20, 2, 4);
        water.isTrigger = true;
        go.AddComponent<river>().speed = 2f;
        go.SetActive(true);
        Frames(10);

        Assert.Equal(Sheep.Statut.Waiting, sheep.st);
        // Speed 2 for 10 frames (0.5 s) gives about 1 m, and the sheep stays Waiting while
        // carried.
        Assert.InRange(sheep.transform.position.x, 0.9f, 1.1f);
    }

    [Fact]
    public void GroundEffectsFollowTheAreaUnderTheSheepWithASplashAndAWetTrail()
    {
        // Mask 1 under the start point and mask 32 at x = 6, both centred at the sheep's height.
        NavMesh.AddArea(new Vector3(0, 0.5f, 0), new Vector3(4, 1, 4), 1);
        NavMesh.AddArea(new Vector3(6, 0.5f, 0), new Vector3(4, 1, 4), 32);
        ParticleSystem grass = Particles("Grass dust"), water = Particles("Splash"), trail = Particles("Drops");
        AudioClip splash = new AudioClip { name = "splash" };
        Sheep sheep = MakeSheep(new Vector3(0, 0.5f, 0), s =>
        {
            s.SpeedPaturage = still;
            s.clipWhenEnterOnWater = splash;
            s.fxOnFloor = new[]
            {
                new Sheep.FX_Preharm { layerID = 1, toEnableNow = grass },
                new Sheep.FX_Preharm { layerID = 32, toEnableNow = water, toEnableWhenGoOutIfWalking = trail },
            };
        });
        Frames(1);
        Assert.True(grass.enableEmission);

        // Entering mask 32 swaps grass dust for the splash and plays the water clip once.
        sheep.transform.position = new Vector3(6, 0.5f, 0);
        Frames(1);
        Assert.False(grass.enableEmission);
        Assert.True(water.enableEmission);
        Assert.NotNull(OneShot(splash));

        // Leaving water switches the trail on; 41 frames later (about 2 s) it is off again.
        sheep.transform.position = new Vector3(0, 0.5f, 0);
        Frames(1);
        Assert.False(water.enableEmission);
        Assert.True(trail.enableEmission);
        Frames(41);
        Assert.False(trail.enableEmission);
    }

    [Fact]
    public void FireEffectShowsForItsTime()
    {
        GameObject fire = Make("Fire", Vector3.zero);
        ParticleSystem flames = Particles("Flames", fire.transform), smoke = Particles("Smoke", fire.transform);
        fire.SetActive(true);
        Sheep sheep = MakeSheep(Vector3.zero, s => s.fxFire = fire.transform);
        Frames(1);

        // A 1 s effect: both particle children of fxFire emit on the next frame and stop within 20
        // more frames (1 s).
        sheep.SetFxOn(Sheep.FxEffect.Fire, 1f);
        Frames(1);
        Assert.True(flames.enableEmission && smoke.enableEmission);
        Frames(20);
        Assert.False(flames.enableEmission || smoke.enableEmission);
    }

    static ParticleSystem Particles(string name, Transform parent = null)
    {
        GameObject go = Make(name, Vector3.zero, parent);
        ParticleSystem particles = go.AddComponent<ParticleSystem>();
        // Emission starts off on an active object, so each assert sees only what the sheep
        // switched.
        particles.enableEmission = false;
        go.SetActive(true);
        return particles;
    }
}
