/*
 * Relays two parameterless calls to a referenced Sheep: applying its queued fleece, and returning
 * a busy sheep to Waiting.
 */
using UnityEngine;

public class SheepShortCut : MonoBehaviour {

	
    public Sheep sheep;
    void ApplyDelayWhool()
    {
        sheep.ApplyDelayWhool();
    }

    void SheepCanMoveAgain()
    {
        // Sheep in a vehicle, idle or following are left alone; for example an Eating or RunAway
        // sheep goes back to Waiting.
        if (sheep.st != Sheep.Statut.Vehicule && sheep.st != Sheep.Statut.Waiting && sheep.st != Sheep.Statut.Follow)
        {
            sheep.st = Sheep.Statut.Waiting;
        }
    }
    
}
