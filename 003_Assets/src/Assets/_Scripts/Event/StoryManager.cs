using UnityEngine;

public class StoryManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {

    }

    public void Check()
    {
    }
}
