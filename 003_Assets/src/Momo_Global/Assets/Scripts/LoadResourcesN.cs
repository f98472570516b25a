/*
 * Loads the texture named by m_Resname into every NGUITexture in m_list when the component starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadResourcesN : MonoBehaviour
{
    [SerializeField]
    List<NGUITexture> m_list;

    public string m_Resname;

    void Start()
    {
        for (int i = 0; i < m_list.Count; i++)
        {
            ResourceManager.LoadTexture(m_list[i], m_Resname);
        }
    }
}
