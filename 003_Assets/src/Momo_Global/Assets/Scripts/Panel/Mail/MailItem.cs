/*
 * Defines a MonoBehaviour whose Start and Update methods do nothing.
 */
using UnityEngine;

public class MailItem : MonoBehaviour 
{
    void Start()
    {
    }

    void Update()
    {

    }
}
