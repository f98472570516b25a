/*
 * Shows one clan badge option: Start loads the texture "ClanBadge" plus m_Badge, e.g.
 * "ClanBadge3", and Set shows or hides the check mark.
 */
using UnityEngine;

public class ClanBadgeChooseItem : MonoBehaviour
{
    [SerializeField]
    private NGUITexture m_Icon;

    [SerializeField]
    private GameObject m_CheckObj;

    public int m_Badge;

    private void Start()
    {
        ResourceManager.LoadTexture(m_Icon, "ClanBadge" + m_Badge.ToString());
    }

    public void Set(bool IsShow)
    {
        NGUITools.SetActive(m_CheckObj, IsShow);
    }
}
