using UnityEngine;

/// <summary>
/// The game's wool sprites in order, light to dark; a sheep's wool changes one step at a time.
/// </summary>
public class WhoolDB : MonoBehaviour
{
    public Sprite[] whools;
    static WhoolDB instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The wool one step from current toward wanted; wanted itself when either is not listed.
    /// </summary>
    public static Sprite FindCloser(Sprite current, Sprite wanted)
    {
        int from = System.Array.IndexOf(instance.whools, current);
        int to = System.Array.IndexOf(instance.whools, wanted);
        if (from == -1 || to == -1)
            return wanted;
        if (from < to)
            return instance.whools[from + 1];
        if (from > to)
            return instance.whools[from - 1];
        return current;
    }
}
