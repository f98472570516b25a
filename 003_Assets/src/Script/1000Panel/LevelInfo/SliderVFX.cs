using UnityEngine;

public class SliderVFX : MonoBehaviour
{

    [SerializeField]
    private Transform m_Slider;

    // Update is called once per frame
    void Update()
    {
        transform.localPosition = new Vector3(m_Slider.localScale.x, 0f, 0f);
    }
}
