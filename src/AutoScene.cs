/*
 * Once, on Awake, scales the perspective field of view of the Camera on the same GameObject. It
 * grows only when the screen's height-to-width ratio exceeds that of 2160x1080.
 */
using System;
using UnityEngine;

public class AutoScene : MonoBehaviour
{

    public Camera Camera;
    public float width = 2160;
    public float height = 1080;
    // 这是设计时(适屏工具上填的), 横竖放比例
    private float rate1 = 2f;
    // 这是实际运行时的屏幕比例
    private float rate2;

    void Awake()
    {
        int screenWidth = 2160;
        int screenHeight = 1080;
        int boardHeight;

        // A height/width above 0.5 means the screen is relatively taller than the design. For
        // example, 2160x1620 gives boardHeight 2160/2160*1620 = 1620.
        if (Convert.ToSingle(Screen.height) / Screen.width > Convert.ToSingle(screenHeight) / screenWidth)
        {
            boardHeight = Mathf.RoundToInt(Convert.ToSingle(screenWidth) / Screen.width * Screen.height);
        }
        else
        {
            boardHeight = screenHeight;
        }

        Camera camera = GetComponent<Camera>();
        // 1620/1080 gives a factor of 1.5, so a 60-degree view becomes 90. Screens at 1:2 or wider
        // keep a factor of 1.
        float scalingRatio = (boardHeight * 1.0f) / screenHeight;
        camera.fieldOfView = camera.fieldOfView * scalingRatio;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Auto()
    {
    }


}
