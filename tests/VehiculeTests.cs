/*
 * Tests a cart with a 2 m trigger box at z = 5 and a seat child 1 m above it. Boarding spawns a
 * sheep at the origin, lets it settle one frame, then moves it to z = 4, inside the trigger, where
 * it enters Vehicule status parented to the seat. The tests cover the hop into the seat, taps on
 * free and seated sheep, and a tap ignored before seating.
 */
using UnityEngine;
using Xunit;

public class VehiculeTests : Scene
{
    Vehicule cart;

    public VehiculeTests()
    {
        GameObject go = Make("Cart", new Vector3(0, 0.5f, 5));
        BoxCollider trigger = go.AddComponent<BoxCollider>();
        trigger.size = new Vector3(2, 2, 2);
        trigger.isTrigger = true;
        cart = go.AddComponent<Vehicule>();
        cart.seat = Make("Seat", new Vector3(0, 1.5f, 5), go.transform).transform;
        go.SetActive(true);
    }

    Sheep Boarding()
    {
        Sheep sheep = MakeSheep(Vector3.zero);
        Frames(1);
        sheep.transform.position = new Vector3(0, 0.5f, 4);
        Frames(1);
        return sheep;
    }

    [Fact]
    public void SheepBoardsHopsIntoTheSeatAndIsSeated()
    {
        Sheep sheep = Boarding();
        Assert.Equal(Sheep.Statut.Vehicule, sheep.st);
        Assert.Same(cart, sheep.currentVehicule);
        Assert.Same(cart.seat, sheep.transform.parent);

        // 25 frames (1.25 s) are enough for the hop to end with the sheep on the seat.
        Frames(25);
        Near(cart.seat.position, sheep.transform.position);
    }

    [Fact]
    public void TapMakesAFreeSheepJumpAndASeatedOneLeaveTheVehicle()
    {
        Sheep free = MakeSheep(new Vector3(10, 0.5f, 0));
        Sheep seated = Boarding();
        Frames(25);

        Tap(free.gameObject);
        Assert.True(free.GetComponent<Rigidbody>().velocity.y > 0);

        Tap(seated.gameObject);
        Assert.Equal(Sheep.Statut.Waiting, seated.st);
        Assert.Null(seated.transform.parent);
        Assert.Null(seated.currentVehicule);
        // Leaving makes the collider a trigger briefly; within 3 frames it is solid again.
        Assert.True(seated.GetComponent<SphereCollider>().isTrigger);
        Frames(3);
        Assert.False(seated.GetComponent<SphereCollider>().isTrigger);
    }

    [Fact]
    public void VehicleKeepsItsPassengerUntilSeated()
    {
        Sheep sheep = Boarding();
        // After only 5 frames the hop is unfinished, and the tap is expected to change nothing.
        Frames(5);
        Tap(sheep.gameObject);

        Assert.Equal(Sheep.Statut.Vehicule, sheep.st);
        Assert.Same(cart.seat, sheep.transform.parent);
    }
}
