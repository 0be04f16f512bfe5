using UnityEngine;
using System;

/// <summary>
/// 每日奖励用的时间。这里没有网络时间服务器：用本机的时钟代替。
/// (No internet time server here: the machine's clock stands in for it.)
/// </summary>
public class DailyTime : MonoBehaviour {
    public static DailyTime m_pIns;
    public int m_getInternetTimeResult = 0;
    public DateTime m_currentDateTime;

    void Awake () {
        m_pIns = this;
    }

    void Update () {
        // Refreshed every frame from the local clock; the result flag is set to 1 on every update.
        m_currentDateTime = DateTime.Now;
        m_getInternetTimeResult = 1;
    }

    // 读取 DateTime.ToString() 保存的时间
    public DateTime StringToDateTime(string s)
    {
        DateTime time;
        // Unparsable or null text gives DateTime.MinValue rather than throwing; parsing uses the
        // current culture.
        return DateTime.TryParse(s, out time) ? time : DateTime.MinValue;
    }
}
