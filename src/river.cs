/*
 * Pushes a waiting sheep that stays in this trigger along the object's forward axis, at speed
 * units per second.
 */
using UnityEngine;

public class river : MonoBehaviour {

    public float speed;

    void OnTriggerStay(Collider other)
    {
        if((other.tag == "Sheep") && (other.GetComponent<Sheep>().st == Sheep.Statut.Waiting))
        {
            other.transform.position += transform.forward * speed * Time.deltaTime;
        }

    }

}
