/*
 * Shows frame time and frames per second in the top-left corner, from a smoothed delta time that
 * Update maintains and OnGUI reads.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{

    float deltaTime;

    void Update()
    {
        // Moving average: each frame moves it 10% toward the latest delta. For example, 0.020 with
        // a 0.010 frame becomes 0.019.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
