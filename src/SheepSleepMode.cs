/*
 * Enables Sheep components near Aim and disables them beyond distance, so far-off animals skip
 * their per-frame logic. Animals in a vehicle are kept running. The list is collected once in
 * Awake and checked every physics step.
 */
using System.Collections.Generic;
using UnityEngine;

public class SheepSleepMode : MonoBehaviour {

    List<Sheep> allSheeps;
    public GameObject Aim;
    public float distance = 0f;

    private void Awake()
    {
        // Sheep created after this Awake are never tracked.
        allSheeps = new List<Sheep>(FindObjectsOfType<Sheep>());
        //Check at start - auto call
        FixedUpdate();
    }

    void FixedUpdate()
    {
        for (int i = 0; i < allSheeps.Count; i++)
        {
            if (allSheeps[i] == null)
            {
                // A destroyed entry is removed and the rest of this pass is skipped; the next
                // FixedUpdate carries on.
                allSheeps.RemoveAt(i);
                return;
            }

            float currentDistance = Vector3.Distance(Aim.transform.position, allSheeps[i].transform.position);

            if (currentDistance < distance && !allSheeps[i].enabled)
            {
                if (allSheeps[i].st == Sheep.Statut.Vehicule || allSheeps[i].currentVehicule == null)    //Hide les mouton en vehicule ne rentre pas voir anime les mouton.
                    allSheeps[i].enabled = true;
            }
            else if (currentDistance > distance && allSheeps[i].enabled && allSheeps[i].st != Sheep.Statut.Vehicule)
            {
                // Only animals outside a vehicle are put to sleep.
                allSheeps[i].enabled = false;
            }
        }
	}
}
