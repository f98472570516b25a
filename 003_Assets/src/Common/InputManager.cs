/*
 * Screens push a handler with Register and pop it with UnRegister.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The device's back key: the screen or dialog registered last handles it.
public class InputManager : MonoBehaviour
{
    public static InputManager Instance;

    readonly List<Action> m_BackHandlers = new List<Action>();

    void Awake()
    {
        Instance = this;
    }

    public void Register(Action onBack)
    {
        m_BackHandlers.Add(onBack);
    }

    public void UnRegister(Action onBack)
    {
        m_BackHandlers.Remove(onBack);
    }

    void Update()
    {
        if (Input.GetButtonDown("Cancel") && m_BackHandlers.Count > 0)
        {
            // Only the newest handler runs; earlier ones get the key again once it is
            // unregistered.
            m_BackHandlers[m_BackHandlers.Count - 1]();
        }
    }
}
