/*
 * Cancels a drag: clicking or dropping on this object clears DragManager's dragItem, and
 * UpdateCursor then removes the cursor.
 */
using UnityEngine;

public class DragCanceller : MonoBehaviour
{
    void OnClick()
    {
        if (DragManager.Instance.dragItem != null)
            OnDrop(DragManager.Instance.dragItem);
    }

    void OnDrop(GameObject go)
    {
        DragManager.Instance.dragItem = null;
        DragManager.Instance.UpdateCursor();
    }
}
