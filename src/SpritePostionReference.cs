/*
 * Keeps a sprite's sorting order at its target's order plus offset, and recomputes it in
 * LateUpdate only after this object moves. It removes itself after Start when the target has
 * SpritePosition, or after the first LateUpdate when shouldIkillMyself is set.
 */
using UnityEngine;

public class SpritePostionReference : MonoBehaviour
{
    public SpriteRenderer _target;
    public bool shouldIkillMyself = false;
    public float offset;

    private Vector3 worldPosition;

    SpriteRenderer _sprite;
    void Start()
    {
        _sprite = GetComponent<SpriteRenderer>();
        // The cast truncates toward zero: an offset of 1.9 adds 1, and −1.9 adds −1.
        _sprite.sortingOrder = _target.sortingOrder + (int)offset;

        if (_target.GetComponent<SpritePosition>() != null)
            Destroy(this);
        else
            worldPosition = transform.position;
    }

    void LateUpdate()
    {
        if (worldPosition != this.transform.position)
        {
            _sprite.sortingOrder = _target.sortingOrder + (int)offset;
            worldPosition = this.transform.position;
        }

        if (shouldIkillMyself)
            Destroy(this);
    }
}
