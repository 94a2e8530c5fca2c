/*
 * Holds a speed percentage for a SetSheepModificator; SetEffect receives the affected object.
 */
using UnityEngine;

public class SpeedModificator : SetSheepModificator
{
    [Tooltip("in %")]
    public float speedModificator = 0;

    protected override void SetEffect(GameObject pObj)
    {
    }
}
