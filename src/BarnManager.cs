using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records the sheep the wolf carried off.
/// </summary>
public class BarnManager : MonoBehaviour
{
    public static BarnManager instance;
    public List<string> sheeps = new List<string>();

    void Awake()
    {
        instance = this;
    }

    public void AddSheep(string name)
    {
        sheeps.Add(name);
    }
}
