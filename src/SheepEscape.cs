/*
 * Trigger zone that makes any collider tagged "Sheep" flee from this object's position with a jump
 * and its fright sound.
 */
using UnityEngine;

public class SheepEscape : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Sheep")
        {
            other.GetComponent <Sheep>().Escape(transform.position, true, true);
        }
	}
}
