/*
 * Trigger that detaches any entering sheep from its whistle and agent.
 */
using UnityEngine;

public class SheepStopFollow : MonoBehaviour {

	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Sheep")
        {
            other.GetComponent<Sheep>().ReleaseFollow();
        }
	}
}
