/*
 * Component whose only method, Start, is empty.
 */
using UnityEngine;

public class QuestLobbyItem : MonoBehaviour {

	void Start () {
    }
}
