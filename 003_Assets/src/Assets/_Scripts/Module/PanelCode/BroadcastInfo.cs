/*
 * Hides its own GameObject on Awake, so the broadcast label starts out invisible.
 */
using UnityEngine;

public class BroadcastInfo : MonoBehaviour
{
    [SerializeField] NGUILabel m_Label;

    private void Awake()
    {
        NGUITools.SetActive(this.gameObject, false);
    }
    // Use this for initialization
    void Start()
    {

    }
}
