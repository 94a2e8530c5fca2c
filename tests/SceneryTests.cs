/*
 * Checks scenery components, one per test: footstep clips chosen by the navigation area under a
 * walker, holders that switch objects on or off, a shadow snapped to the floor, a sound bank
 * played by clip name, depth-based sprite ordering, and a windmill toggled by taps. Each test
 * builds its objects inactive with the base class helpers, fills their fields, activates them,
 * then steps frames or sends messages and asserts on the resulting state. A single frame after
 * activation lets start-up work happen before the test acts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SceneryTests : Scene
{
    [Fact]
    public void FootstepsPlayTheClipOfTheGroundAreaAndLogAnUnknownArea()
    {
        // Three separate 4 x 1 x 4 boxes along x: mask 1 at the origin, 32 at x = 6 and 8 at x =
        // 12. Only masks 1 and 32 get an entry below, so the box at x = 12 is the unknown area.
        NavMesh.AddArea(new Vector3(0, 0, 0), new Vector3(4, 1, 4), 1);
        NavMesh.AddArea(new Vector3(6, 0, 0), new Vector3(4, 1, 4), 32);
        NavMesh.AddArea(new Vector3(12, 0, 0), new Vector3(4, 1, 4), 8);
        AudioClip grass = new AudioClip { name = "grass" }, water = new AudioClip { name = "water" };
        GameObject walker = Make("Walker", Vector3.zero);
        // Feet is a child at the walker's origin, so moving the walker below also moves the feet
        // to the next area.
        GameObject feet = Make("Feet", Vector3.zero, walker.transform);
        CharacterWalkSoundBank steps = feet.AddComponent<CharacterWalkSoundBank>();
        steps.dictionnary = new List<WalkSoundDictionnary>
        {
            new WalkSoundDictionnary { clip = grass, areaMask = 1 },
            new WalkSoundDictionnary { clip = water, areaMask = 32 },
        };
        walker.SetActive(true);
        Frames(1);
        // No AudioSource is added by the test, so after one frame the bank is expected to have its
        // own.
        AudioSource audio = feet.GetComponent<AudioSource>();

        feet.SendMessage("PlayWalkSound");
        Assert.Same(grass, audio.clip);
        Assert.True(audio.isPlaying);
        // The pitch is expected to vary per step, within 0.8 to 1.2.
        Assert.InRange(audio.pitch, 0.8f, 1.2f);

        walker.transform.position = new Vector3(6, 0, 0);
        feet.SendMessage("PlayWalkSound");
        Assert.Same(water, audio.clip);

        List<string> errors = new List<string>();
        // Errors are captured only around the call over mask 8, so the list should hold exactly
        // that one message.
        Application.LogCallback log = (message, stack, type) => { if (type == LogType.Error) errors.Add(message); };
        Application.logMessageReceived += log;
        walker.transform.position = new Vector3(12, 0, 0);
        feet.SendMessage("PlayWalkSound");
        Application.logMessageReceived -= log;
        // With no clip for mask 8 the source keeps the water clip from the previous step instead
        // of being cleared.
        Assert.Same(water, audio.clip);
        Assert.Equal(new[] { "Can't find the current clip, for areaMask 8" }, errors);
    }

    [Fact]
    public void EnablingTheHolderSwitchesItsObjectsOnOrOff()
    {
        GameObject lamp = Make("Lamp", Vector3.zero);
        GameObject door = Make("Door", Vector3.zero);
        door.SetActive(true);
        GameObject on = Make("On", Vector3.zero);
        EnableGameObjects switchOn = on.AddComponent<EnableGameObjects>();
        // A null slot follows lamp; the test expects lamp to end up active regardless.
        switchOn.myObj = new[] { lamp, null };
        switchOn.onStart = true;
        GameObject off = Make("Off", Vector3.zero);
        EnableGameObjects switchOff = off.AddComponent<EnableGameObjects>();
        switchOff.myObj = new[] { door };
        switchOff.onStart = true;
        // isreverse makes this holder turn its objects off; door starts active so the change
        // shows.
        switchOff.isreverse = true;

        // No frame is stepped before the asserts, so with onStart the switching must happen during
        // activation itself.
        on.SetActive(true);
        off.SetActive(true);
        Assert.True(lamp.activeSelf);
        Assert.False(door.activeSelf);
    }

    [Fact]
    public void ShadowStaysOnTheFloorUnderItsObjectAndHidesOffIt()
    {
        // The floor's top face is at y = 0 (centre -0.5, height 1) and it spans -5 to 5 in x and z
        // on the Floor layer.
        GameObject floor = Make("Floor", new Vector3(0, -0.5f, 0));
        floor.layer = LayerMask.NameToLayer("Floor");
        floor.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
        floor.SetActive(true);
        GameObject shadow = Make("Shadow", Vector3.zero);
        shadow.SetActive(true);
        GameObject bird = Make("Bird", new Vector3(1, 2, 3));
        bird.AddComponent<SnapShadow>().Shadow = shadow;
        bird.SetActive(true);
        Frames(1);

        // The shadow keeps the bird's x and z, sits 0.01 above the floor top, and faces straight
        // up.
        Near(new Vector3(1, 0.01f, 3), shadow.transform.position);
        Near(Vector3.up, shadow.transform.forward);

        bird.transform.position = new Vector3(2, 2, -1);
        Frames(1);
        Near(new Vector3(2, 0.01f, -1), shadow.transform.position);

        // x = 20 is beyond the 10 m floor, so nothing is under the bird and the shadow is switched
        // off; moving back turns it on again, so it is hidden, not destroyed.
        bird.transform.position = new Vector3(20, 2, 0);
        Frames(1);
        Assert.False(shadow.activeSelf);

        bird.transform.position = new Vector3(1, 2, 3);
        Frames(1);
        Assert.True(shadow.activeSelf);
    }

    [Fact]
    public void SoundBankPlaysAClipByNameAndKeepsItForAnUnknownName()
    {
        AudioClip bell = new AudioClip { name = "bell" }, horn = new AudioClip { name = "horn" };
        GameObject go = Make("Bank", Vector3.zero);
        SoundBank bank = go.AddComponent<SoundBank>();
        bank.bank = new List<myBank> { new myBank { name = "bell", clip = bell }, new myBank { name = "horn", clip = horn } };
        go.SetActive(true);
        Frames(1);
        AudioSource audio = go.GetComponent<AudioSource>();

        // Both the message and a direct call reach PlayAudio; "drum" has no entry, so the source
        // keeps horn.
        go.SendMessage("PlayAudio", "horn");
        Assert.Same(horn, audio.clip);
        Assert.True(audio.isPlaying);

        bank.PlayAudio("drum");
        Assert.Same(horn, audio.clip);
    }

    [Fact]
    public void SpritesAreOrderedByDepthAndAReferenceKeepsItsOffset()
    {
        GameObject tree = Make("Tree", new Vector3(0, 0, 1.5f));
        tree.AddComponent<SpriteRenderer>().sortingOrder = 10;
        tree.AddComponent<SpritePosition>();
        tree.SetActive(true);
        SpriteRenderer treeSprite = tree.GetComponent<SpriteRenderer>();
        Assert.Equal(-140, treeSprite.sortingOrder);
        // SpritePosition sets the order once on activation and then removes itself, which the Null
        // check confirms.
        Assert.Null(tree.GetComponent<SpritePosition>());

        GameObject apple = Make("Apple", new Vector3(0, 1, 1.5f));
        SpriteRenderer appleSprite = apple.AddComponent<SpriteRenderer>();
        SpritePostionReference reference = apple.AddComponent<SpritePostionReference>();
        reference._target = treeSprite;
        reference.offset = 1.7f;
        apple.SetActive(true);
        Frames(1);
        // The apple is expected one order above its target: -139 against the tree's -140.
        Assert.Equal(-139, appleSprite.sortingOrder);

        treeSprite.sortingOrder = 5;
        Frames(1);
        // Changing the tree's order alone leaves the apple at -139; only after the apple moves
        // does it read 6, one above the tree's new 5.
        Assert.Equal(-139, appleSprite.sortingOrder);
        apple.transform.position = new Vector3(0, 2, 1.5f);
        Frames(1);
        Assert.Equal(6, appleSprite.sortingOrder);
    }

    [Fact]
    public void WindmillStartsAndStopsItsWingsAndSoundOnATap()
    {
        AudioClip creak = new AudioClip { name = "creak" };
        GameObject go = Make("Windmill", Vector3.zero);
        GameObject wings = Make("Wings", Vector3.zero, go.transform);
        AudioSource audio = go.AddComponent<AudioSource>();
        windmill mill = go.AddComponent<windmill>();
        Set(mill, "wings", wings);
        Set(mill, "wingsSoundClip", creak);
        Set(mill, "audioSource", audio);
        Set(mill, "targetSpeed", 10f);
        Set(mill, "accelerationCoef", 0.5f);
        go.SetActive(true);
        Frames(1);

        // The first tap starts the creak looping and the wings turning, so after five frames their
        // up axis has left Vector3.up; the second tap stops the sound.
        Tap(go);
        Assert.True(audio.isPlaying && audio.loop);
        Assert.Same(creak, audio.clip);
        Frames(5);
        Assert.NotEqual(Vector3.up, wings.transform.up);

        Tap(go);
        Assert.False(audio.isPlaying);
    }
}
