/*
 * Slot component used by ContentFill pages; MakeEmpty has an empty body.
 */
using UnityEngine;

public class ContentFillItem : MonoBehaviour
{
    public void MakeEmpty()
    {
    }
}
