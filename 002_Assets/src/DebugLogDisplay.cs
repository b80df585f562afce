/*
 * Shows recent log messages as green text over the top half of the screen. Awake registers a log
 * callback that keeps only messages with a fixed prefix, adds the local time, and trims the list
 * to the newest 30. OnGUI joins them every frame and draws them on a half-transparent black
 * texture built in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugLogDisplay : MonoBehaviour
{
    private Texture2D m_texture;
    private static Texture2D bg;

    public DebugLogDisplay()
    {
    }

    static List<string> logMsg = new List<string>();
    void Awake()
    {
        Application.RegisterLogCallback(new Application.LogCallback(this.LogCallBackHandler));
    }

    void LogCallBackHandler(string condition, string stackTrace, LogType type)
    {
        // Messages without the prefix are dropped.
        if (!condition.StartsWith("Noah:"))
        {
            return;
        }
        logMsg.Add(condition + System.DateTime.Now.ToString(" 【yyyy年MM月dd日hh:mm:ss.fff】"));
        // The oldest entry is removed first; the list is static, so every instance shares it.
        if (logMsg.Count > 30)
        {   // 最大行数
            logMsg.RemoveAt(0);
        }
    }

    void Start()
    {
        m_texture = new Texture2D(16, 16);
        for (int i = 0; i < m_texture.height; ++i)
        {
            for (int j = 0; j < m_texture.width; ++j)
            {
                // Alpha 0.5 makes the label background half-transparent black.
                m_texture.SetPixel(j, i, new Color(0.0f, 0.0f, 0.0f, 0.5f));
            }
        }
        m_texture.Apply();
    }

    void Update()
    {

    }

    void OnGUI()
    {
        Rect rect = new Rect(0.0f, 0, Screen.width, Screen.height / 2);
        GUIStyle style = new GUIStyle();
        style.fontSize = 20;
        style.fontStyle = FontStyle.Normal;
        style.normal.textColor = Color.green;
        style.normal.background = m_texture;
        var text = string.Empty;
        foreach (var str in logMsg)
        {
            text += str + System.Environment.NewLine;
        }
        GUI.Label(rect, text, style);
    }
}
