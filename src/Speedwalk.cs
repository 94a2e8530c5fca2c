/*
 * Moves every sheep inside the trigger along this object's forward direction at speed units per
 * second, and puts each in aspiration on entry. The tracked list is rebuilt empty on each enable.
 * ForceReleaseObject takes an object off and reports whether it was there. An object taken off
 * that way gets no ExitAspiration from OnTriggerExit.
 */
using System.Collections.Generic;
using UnityEngine;

public class Speedwalk : MonoBehaviour
{
    public float speed;
    private List<GameObject> objectsAffected;
    public bool OnlySheep;

    // Use this for initialization

    void OnEnable()
    {
        objectsAffected = new List<GameObject>();
    }

    void Update()
    {
        for (int i = 0; i < objectsAffected.Count; i++)
        {
            if (objectsAffected[i] != null)
                objectsAffected[i].transform.position += transform.forward.normalized * speed * Time.deltaTime;
        }
    }

    public bool ForceReleaseObject(GameObject pObj)
    {
        if (objectsAffected.Contains(pObj))
        {
            objectsAffected.Remove(pObj);
            return true;
        }

        return false;
    }

    void OnTriggerEnter(Collider oth)
    {
        if (oth.tag == "Sheep")
        {
            // Added even when EnterAspiration refuses (a sheep that is not following), so such
            // sheep are carried without changing status.
            objectsAffected.Add(oth.gameObject);
            oth.GetComponent<Sheep>().EnterAspiration();
        }
    }

    void OnTriggerExit(Collider oth)
    {
        if (oth.tag == "Sheep")
            if (ForceReleaseObject(oth.gameObject))
            {
                oth.GetComponent<Sheep>().ExitAspiration();
            }
    }

    void OnDisable()
    {
        // Gives back aspiration counts but keeps the list; OnEnable replaces it.
        for (int i = 0; i < objectsAffected.Count; i++)
        {
            if (objectsAffected[i] != null)
                objectsAffected[i].GetComponent<Sheep>().ExitAspiration();

        }
    }
}
