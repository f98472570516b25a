/*
 * Holds an area ID and exposes a serialized transform as this area's zoom position.
 */
using UnityEngine;

public class QuestBigArea : MonoBehaviour {
    public int ID;
    [SerializeField]
    private Transform m_ZoomTransform;
    [SerializeField]
    private int m_Type;

    public Transform ZoomPosition {
        get { return m_ZoomTransform; }
    }

	void Start () {

    }
}
