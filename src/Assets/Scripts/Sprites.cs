/*
 * Keeps this sprite attached to obj by copying obj's position every frame. When AddH is true it
 * also raises the sprite by half its own rendered height. Start does the same once, so the first
 * frame is already aligned.
 */
using UnityEngine;

public class Sprites : MonoBehaviour
{
    public GameObject obj;
    public bool AddH = true;

    void Start()
    {
        var spriteRenderer = GetComponent<SpriteRenderer>();
        float h = spriteRenderer.bounds.extents.y;
        if (AddH)
        {
            transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + h, obj.transform.position.z);
        }
        else
        {
            transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z);
        }
    }

    void Update()
    {
        var spriteRenderer = GetComponent<SpriteRenderer>();
        // The height is read again each frame, so changes in sprite or scale are followed.
        float h = spriteRenderer.bounds.extents.y;
        if (AddH)
        {
            transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + h, obj.transform.position.z);
        }
        else
        {
            transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z);
        }
    }

}
