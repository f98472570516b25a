using UnityEngine;

public class Panel_Broadcast : MonoBehaviour {

    const float MovingSpeed = 300;

    [SerializeField]
    NGUILabel m_ContentText;

    float m_LocalX;
    float m_Time;

    // Use this for initialization
    void Start () {
        // 調整文字長度後需重設為右邊才對 !
        m_ContentText.pivot = NGUIWidget.Pivot.Right;

        // 暫存初始位置
        m_LocalX = m_ContentText.transform.localPosition.x;
        
        // 暫存時間
        m_Time = Time.realtimeSinceStartup;

        // 獲取裝置解析度
        float deltaTimeRatio = 1.777f / ((float)Screen.width / (float)Screen.height);

        // Position get and reset.
        Vector3 newPosition = m_ContentText.transform.parent.localPosition;
        newPosition.y = 660 * deltaTimeRatio;
        m_ContentText.transform.parent.localPosition = newPosition;
    }
   
    // Update is called once per frame
    void Update () {

        // 計算metter移動方向與距離 → Distance = Time * Speed
        float deltaTime = Time.realtimeSinceStartup - m_Time;
        m_Time = Time.realtimeSinceStartup;
        m_LocalX -= MovingSpeed * deltaTime;

        // 實行移動
        m_ContentText.transform.localPosition = new Vector3(m_LocalX, 0, -1f);

        // Broadcast scroll disable.
        if (m_LocalX < -1380f)
        {
            this.enabled = false;
        }
    }

    // 將文字傳送進來 - 開放公用
    public void Set(string text)
    {
        m_ContentText.text = text;
    }
}
