using UnityEngine;

/// <summary>
/// Base of everything the player can tap: the engine's pointer messages reach OnTouch and
/// OnRelease only while the component is enabled.
/// </summary>
public abstract class Touchable : MonoBehaviour
{
    public abstract void OnTouch();

    public abstract void OnRelease();

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    void OnMouseDown()
    {
        if (enabled)
            OnTouch();
    }

    void OnMouseUp()
    {
        if (enabled)
            OnRelease();
    }
}
