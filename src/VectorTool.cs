/*
 * Converts a world position to an offset from the screen centre, divided by the Canvas scale. For
 * example, on a 1920x1080 screen, a point projecting to pixel (960, 540) gives (0, 0, 0).
 */
using UnityEngine;
/// <summary>
/// 矢量小工具
/// </summary>
public class VectorTool
{
    private static float screenX = Screen.width / 2f;
    private static float screenY = Screen.height / 2f;
    private static float canvasScale = 0;

    /// <summary>
    /// 世界坐标转视口坐标
    /// </summary>
    public static Vector3 WordToScreen(Vector3 vec)
    {
        //获取缩放值
        if (canvasScale == 0)
        {
            // Found once and then cached. A scale of exactly zero would trigger the search again
            // on every call.
            canvasScale = GameObject.Find("Canvas").transform.localScale.x;
        }
        //坐标转换
        Vector3 pos = Camera.main.WorldToScreenPoint(vec);
        float vecX = pos.x - screenX;
        float vecY = pos.y - screenY;
        return new Vector3(vecX, vecY, 0) / canvasScale;
    }

}
