using UnityEngine;

/// <summary>
/// Trigger that hands every sheep entering it to SetEffect.
/// </summary>
public abstract class SetSheepModificator : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Sheep")
            SetEffect(other.gameObject);
    }

    protected abstract void SetEffect(GameObject pObj);
}
