/*
 * Cursor holder for a drag. Set moves the given object itself, not a copy, under m_Holder at zero
 * offset and unit scale, and disables its BoxCollider so the object stops catching raycasts.
 * Releasing the press ends the drag through DragManager, and destroying this cursor destroys that
 * child as well.
 */
using UnityEngine;

public class DragObject : MonoBehaviour
{
    [SerializeField]
    Transform m_Holder;
    public void Set(GameObject obj)
    {
        GameObject go = obj;
        Transform t = go.transform;
        t.parent = m_Holder;
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;

        BoxCollider b = go.GetComponent<BoxCollider>();
        if (b != null)
            b.enabled = false;
    }

    void OnPress(bool isDown)
    {
        if (DragManager.Instance == null)
            return;

        if (!isDown)
            DragManager.Instance.SetDragObject(null);
    }
}
