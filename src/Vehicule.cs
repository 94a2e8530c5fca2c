using UnityEngine;

/// <summary>
/// A vehicle with one seat: a free sheep entering its trigger boards it and hops into the seat.
/// </summary>
public class Vehicule : MonoBehaviour
{
    public Transform seat;
    private Sheep passenger;
    private bool seated;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag != "Sheep" || passenger != null)
            return;

        Sheep sheep = other.GetComponent<Sheep>();
        if (sheep.st == Sheep.Statut.Vehicule || sheep.st == Sheep.Statut.Enclos || sheep.st == Sheep.Statut.GoToEnclos)
            return;

        passenger = sheep;
        seated = false;
        sheep.transform.parent = seat;
        sheep.currentVehicule = this;
        // The sheep then hops into the seat over one second and calls SheepInPlace.
        sheep.st = Sheep.Statut.Vehicule;
    }

    public void SheepInPlace()
    {
        seated = true;
    }

    /// <summary>
    /// Lets the seated passenger go; any other sheep, or one not seated yet, stays.
    /// </summary>
    public bool Escape(Sheep sheep)
    {
        if (sheep != passenger || !seated)
            return false;

        sheep.transform.parent = null;
        passenger = null;
        seated = false;
        return true;
    }
}
