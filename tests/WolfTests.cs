/*
 * Builds a wolf with a hide point at z = 5, an escape point at z = -20, a 3 m sight trigger child
 * and a hotspot 1 m above it, plus a barn that records sheep names. Its private fields are written
 * by reflection and every sound slot shares one clip. Tests follow the animator state names:
 * Waiting at the hide, Chase when a sheep enters sight, Carry once caught, Touch after a tap, Walk
 * after giving up.
 */
using UnityEngine;
using Xunit;

public class WolfTests : Scene
{
    Wolf wolf;
    Animator wolfAnimator;
    Transform hotspot;
    BarnManager barn;

    public WolfTests()
    {
        GameObject hide = Make("Hide", new Vector3(0, 0.5f, 5));
        hide.SetActive(true);
        GameObject escape = Make("Escape", new Vector3(0, 0.5f, -20));
        escape.SetActive(true);
        GameObject barnObject = Make("Barn", Vector3.zero);
        barn = barnObject.AddComponent<BarnManager>();
        barnObject.SetActive(true);

        GameObject go = Make("Wolf", new Vector3(0, 0.5f, -10));
        go.AddComponent<SphereCollider>();
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<AudioSource>();
        GameObject sight = Make("Sight", go.transform.position, go.transform);
        SphereCollider sightTrigger = sight.AddComponent<SphereCollider>();
        sightTrigger.radius = 3f;
        sightTrigger.isTrigger = true;
        sight.AddComponent<WolfCollider>();
        hotspot = Make("Hotspot", go.transform.position + Vector3.up, go.transform).transform;
        wolf = go.AddComponent<Wolf>();
        wolfAnimator = go.AddComponent<Animator>();
        Set(wolf, "hotspotHide", new[] { hide });
        Set(wolf, "_animator", wolfAnimator);
        Set(wolf, "escapePosition", escape);
        Set(wolf, "sheepHotSpotOnWolf", hotspot.gameObject);
        Set(wolf, "normalSpeed", 5f);
        Set(wolf, "escapeSpeed", 10f);
        Set(wolf, "delayBetweenActivation", 100f);
        wolf.EnterInScene = wolf.Hiding = wolf.SpotingSheep = wolf.CatchSheep = wolf.isTouch = wolf.eatSheep = new AudioClip();
        go.SetActive(true);
    }

    // The wolf hides, then a sheep walks into its sight and is caught.
    Sheep Caught()
    {
        Sheep sheep = MakeSheep(new Vector3(0, 0.5f, 30));
        // 70 frames (3.5 s) at speed 5 cover the 15 m from z = -10 to the hide, while the sheep
        // waits out of sight at z = 30.
        Frames(70);
        Assert.Equal("Waiting", wolfAnimator.currentState);
        // z = 7 is 2 m from the hiding wolf, inside its 3 m sight.
        sheep.transform.position = new Vector3(0, 0.5f, 7);
        Frames(1);
        Assert.Equal("Chase", wolfAnimator.currentState);
        Frames(10);
        return sheep;
    }

    [Fact]
    public void WolfHidesChasesASheepInSightAndCarriesItToTheBarn()
    {
        Sheep sheep = Caught();
        Assert.Equal("Carry", wolfAnimator.currentState);
        Assert.Same(hotspot, sheep.transform.parent);
        Assert.Equal(Sheep.Statut.Vehicule, sheep.st);
        Assert.True(sheep.GetComponent<Rigidbody>().isKinematic);
        Assert.True(sheep.animator.GetBool("Catch"));

        // After 120 frames (6 s) the carried sheep has been destroyed and the barn holds its one
        // name.
        Frames(120);
        Assert.True(sheep == null);
        Assert.Equal(new[] { "Sheep" }, barn.sheeps);
    }

    [Fact]
    public void TapMakesTheWolfFleeAndDropTheSheep()
    {
        Sheep sheep = Caught();
        Tap(wolf.gameObject);

        Assert.Equal("Touch", wolfAnimator.currentState);
        // Touch switches the agent to escapeSpeed 10, and the dropped sheep is freed with an
        // upward jump.
        Assert.Equal(10f, wolf.GetComponent<NavMeshAgent>().speed);
        Assert.Null(sheep.transform.parent);
        Assert.Equal(Sheep.Statut.Waiting, sheep.st);
        Assert.False(sheep.GetComponent<Rigidbody>().isKinematic);
        Assert.False(sheep.animator.GetBool("Catch"));
        Assert.True(sheep.GetComponent<Rigidbody>().velocity.y > 0);
        Frames(120);
        Assert.Empty(barn.sheeps);
    }

    [Fact]
    public void WolfGivesUpAPennedSheepAndTakesNoSheepThePlayerHolds()
    {
        Sheep sheep = MakeSheep(new Vector3(0, 0.5f, 30));
        Frames(70);
        sheep.transform.position = new Vector3(0, 0.5f, 7.5f);
        Frames(1);
        Assert.Equal("Chase", wolfAnimator.currentState);
        // Once the sheep is sent off toward z = 40, the wolf is expected to drop the chase and
        // walk.
        sheep.GoToPosition(new Vector2(0, 40));
        Frames(1);
        Assert.Equal("Walk", wolfAnimator.currentState);

        Sheep held = MakeSheep(new Vector3(20, 0.5f, 0));
        // A disabled sheep is treated as one the player holds; CarrySheep must leave it unparented
        // and the wolf out of Carry.
        held.enabled = false;
        wolf.CarrySheep(held);
        Assert.Null(held.transform.parent);
        Assert.NotEqual("Carry", wolfAnimator.currentState);
    }
}
