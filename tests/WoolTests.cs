/*
 * Covers wool colours: a WhoolDB lists three sprites in the order white, grey, black; ChangeWhool
 * trigger zones change a sheep's sprite with optional animation, messages and delay; and
 * FindCloser picks the sprite one step toward a wanted one. Every sheep gets woolSound as its
 * change sound, so OneShot(woolSound) shows whether a change happened.
 */
using UnityEngine;
using Xunit;

public class WoolTests : Scene
{
    readonly Sprite white = new Sprite { name = "white" }, grey = new Sprite { name = "grey" }, black = new Sprite { name = "black" };
    readonly AudioClip woolSound = new AudioClip { name = "wool" };

    public WoolTests()
    {
        GameObject db = Make("WhoolDB", Vector3.zero);
        // The array order defines the shades FindCloser steps through.
        db.AddComponent<WhoolDB>().whools = new[] { white, grey, black };
        db.SetActive(true);
    }

    Sheep Woolly(Vector3 position, Sprite wool)
    {
        return MakeSheep(position, s =>
        {
            s.whool.sprite = wool;
            s.soundWhoolChange = woolSound;
        });
    }

    [Fact]
    public void ZoneChangesTheWoolOfASheepWalkingInWithItsAnimationAndMessages()
    {
        Sheep sheep = Woolly(new Vector3(0, 0.5f, -5), grey);
        Sheep other = Woolly(new Vector3(10, 0.5f, 0), white);
        ChangeWhool zone = Zone<ChangeWhool>(Vector3.zero);
        zone.whool = black;
        zone.playAnimationOnEnter = true;
        zone.animatorTarget = zone.gameObject.AddComponent<Animator>();
        zone.animationToPlay = "Splash";
        // On entry the zone calls Eat on the sheep, giving status Eating, and LittleJump on the
        // other sheep, giving upward velocity.
        zone.callMethodeOnSheepOnEnter = true;
        zone.methodeToCallOnSheep = "Eat";
        zone.callMethodeOnTargetWhenSheepOnEnter = true;
        zone.target = other.gameObject;
        zone.methodeToCallOnTarget = "LittleJump";
        zone.gameObject.SetActive(true);
        Frames(1);

        // The zone has radius 1 at the origin, so the sheep starting at z = -5 enters only here.
        sheep.transform.position = new Vector3(0, 0.5f, 0);
        Frames(1);
        Assert.Same(black, sheep.whool.sprite);
        Assert.NotNull(OneShot(woolSound));
        Assert.Equal("Splash", zone.animatorTarget.currentState);
        Assert.Equal(Sheep.Statut.Eating, sheep.st);
        Assert.True(other.GetComponent<Rigidbody>().velocity.y > 0);
    }

    [Fact]
    public void ZoneSkipsASheepAlreadyWearingItWhenAskedAndDoesNothingDisabled()
    {
        // wearing already has black inside the skipping zone, and white1 sits inside the disabled
        // zone.
        Sheep wearing = Woolly(new Vector3(0, 0.5f, 0), black);
        Sheep white1 = Woolly(new Vector3(10, 0.5f, 0), white);
        ChangeWhool skip = Zone<ChangeWhool>(Vector3.zero);
        skip.whool = black;
        skip.preventSpamIfWhoolIsTheSame = true;
        skip.gameObject.SetActive(true);
        ChangeWhool off = Zone<ChangeWhool>(new Vector3(10, 0.5f, 0));
        off.whool = black;
        off.gameObject.SetActive(true);
        off.enabled = false;
        Frames(1);

        // No change sound, no jump, and an unchanged sprite show that neither zone acted.
        Assert.Null(OneShot(woolSound));
        Assert.Equal(Vector3.zero, wearing.GetComponent<Rigidbody>().velocity);
        Assert.Same(white, white1.whool.sprite);
    }

    [Fact]
    public void WoolStepsOneShadeTowardTheWantedOne()
    {
        Sprite unlisted = new Sprite { name = "gold" };

        // White toward black gives grey, grey toward black gives black, equal gives itself; an
        // unlisted current goes straight to the target, and an unlisted target is returned as is.
        Assert.Same(grey, WhoolDB.FindCloser(white, black));
        Assert.Same(grey, WhoolDB.FindCloser(black, white));
        Assert.Same(black, WhoolDB.FindCloser(grey, black));
        Assert.Same(white, WhoolDB.FindCloser(white, white));
        Assert.Same(black, WhoolDB.FindCloser(unlisted, black));
        Assert.Same(unlisted, WhoolDB.FindCloser(white, unlisted));
    }

    [Fact]
    public void AnimationEventsApplyTheDelayedWoolAndEndTheEatingLock()
    {
        Sheep sheep = Woolly(new Vector3(0, 0.5f, 0), white);
        ChangeWhool zone = Zone<ChangeWhool>(Vector3.zero);
        zone.whool = black;
        // With isWhoolDelay the sprite stays white until the animator's ApplyDelayWhool event,
        // which steps it one shade to grey.
        zone.isWhoolDelay = true;
        zone.gameObject.SetActive(true);
        Frames(1);
        Assert.Same(white, sheep.whool.sprite);

        // Animation events arrive on the animator's object, the visual child, not on the sheep's
        // root.
        sheep.animator.gameObject.SendMessage("ApplyDelayWhool");
        Assert.Same(grey, sheep.whool.sprite);

        // Eat holds the sheep in Eating across frames until the SheepCanMoveAgain event returns it
        // to Waiting.
        sheep.Eat();
        Frames(5);
        Assert.Equal(Sheep.Statut.Eating, sheep.st);
        Assert.Equal("Eating", sheep.animator.currentState);
        sheep.animator.gameObject.SendMessage("SheepCanMoveAgain");
        Assert.Equal(Sheep.Statut.Waiting, sheep.st);
    }
}
