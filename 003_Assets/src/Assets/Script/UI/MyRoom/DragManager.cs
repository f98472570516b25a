/*
 * Keeps one global drag state: the item being dragged and a cursor object that follows the mouse.
 * Awake stores the most recently awakened instance in the static Instance. SetDragObject builds
 * the cursor from m_DragHolder, which holds the dragged object itself. UpdateCursor instead
 * replaces the cursor with a clone of dragItem placed under PanelManagerCtrl. Update moves
 * whichever cursor exists to the mouse on every frame.
 */
using UnityEngine;

public class DragManager : MonoBehaviour
{
    public static DragManager Instance;

    [SerializeField]
    GameObject m_DragHolder;

    GameObject m_CursorObject;     

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
    }

    void Update()
    {
        if (m_CursorObject != null)
        {
            Vector3 pos = Input.mousePosition;

            Camera cam = NGUICamera.currentCamera;
            if (cam != null)
            {
                // The mouse position becomes clamped viewport coordinates, so a pointer off screen
                // pins the cursor to the edge. It is then converted to world space and placed at
                // the camera's z plus 1.
                pos.x = Mathf.Clamp01(pos.x / Screen.width);
                pos.y = Mathf.Clamp01(pos.y / Screen.height);
                pos = cam.ViewportToWorldPoint(pos);
                m_CursorObject.transform.position = new Vector3(pos.x, pos.y, cam.transform.position.z + 1f);
                // Orthographic cameras get NGUI's half-pixel offset applied to the local position.
                if (cam.isOrthoGraphic)
                {
                    m_CursorObject.transform.localPosition = NGUIMath.ApplyHalfPixelOffset(m_CursorObject.transform.localPosition, m_CursorObject.transform.localScale);
                }
            }
            else
            {
                // Without a camera, coordinates are centred on the screen: on a 1280-wide screen,
                // mouse x 1000 becomes 360.
                pos.x -= Screen.width * 0.5f;
                pos.y -= Screen.height * 0.5f;
                m_CursorObject.transform.localPosition = NGUIMath.ApplyHalfPixelOffset(pos, m_CursorObject.transform.localScale);
            }
        }
    }

    public GameObject dragItem;
    public void SetDragObject(GameObject obj)
    {
        dragItem = obj;
        if (obj != null)
        {
            m_CursorObject = Instantiate(m_DragHolder) as GameObject;
            m_CursorObject.GetComponent<DragObject>().Set(obj);
            m_CursorObject.transform.parent = transform;
            m_CursorObject.transform.localScale = Vector3.one;
            // Positions the cursor straight away instead of waiting for the next frame.
            Update();
            NGUICamera.UpdatePressObject(m_CursorObject);
        }
        else
        {
            Destroy(m_CursorObject);
        }
    }

    /// <summary>
    /// Rebuilds the cursor from dragItem; when dragItem is null it only removes the cursor.
    /// </summary>
    public void UpdateCursor()
    {
        if (m_CursorObject != null)
            Destroy(m_CursorObject);

        if (dragItem != null)
        {


            GameObject go = Instantiate(dragItem) as GameObject;

            // D&D用にいくつか修正

            go.transform.parent = PanelManagerCtrl.Instance.gameObject.transform;
            go.transform.localScale = Vector3.one;
            m_CursorObject = go;
        }
    }
}
