/*
 * Trigger that sends each entering sheep, unless already penned or heading to the pen, to a random
 * point in a square extending raduis on either side of targetPosition on the XZ plane.
 */
using UnityEngine;

public class SheepGoToTarget : MonoBehaviour {

	public GameObject targetPosition;
    public float raduis;

	private void OnTriggerEnter (Collider oth) {
		if (oth.tag == "Sheep") 
        {
			Sheep sheep = oth.GetComponent <Sheep>();
			if (sheep.st != Sheep.Statut.Enclos && sheep.st != Sheep.Statut.GoToEnclos)
            {
                sheep.GoToPosition(new Vector2(targetPosition.transform.position.x + Random.Range(-this.raduis,this.raduis), targetPosition.transform.position.z + Random.Range(-this.raduis, this.raduis)));
			}
		}
	}
}
