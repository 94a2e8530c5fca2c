/*
 * Sets a sprite's sorting order from world z so that higher z draws behind: order = −round(z ×
 * 100) + initial order. For example, z=1.234 with initial 5 gives −123 + 5 = −118. The script runs
 * in edit mode too. On static objects, or with shouldIKillMyself set, it applies once and removes
 * itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpritePosition : MonoBehaviour
{
    public bool shouldIKillMyself = true;
    SpriteRenderer _spriteRenderer;
    int lastPosition;
    int initialPosition;

    void Awake()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();

        initialPosition = _spriteRenderer.sortingOrder;

        if (shouldIKillMyself)
            Update();
    }

    void Update()
    {
        int pos = Mathf.RoundToInt(transform.position.z * 100f) * -1 + initialPosition;

        if (lastPosition != pos)
        {
            lastPosition = pos;
            _spriteRenderer.sortingOrder = lastPosition;
        }

        if (gameObject.isStatic || shouldIKillMyself)
            Destroy(this);
    }
}
