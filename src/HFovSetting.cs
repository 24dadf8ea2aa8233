/*
 * Treats the camera's configured field of view as horizontal and replaces it with the matching
 * vertical angle.
 */
using UnityEngine;

public class HFovSetting : MonoBehaviour
{
    private void Start()
    {
        float fovW = camera.fieldOfView * Mathf.Deg2Rad;
        float ratio = (float)Screen.height / Screen.width;
        // Example: 90° on a 1920×1080 screen gives ratio 0.5625, atan(0.5625) ≈ 29.4°, so 58.7°
        // vertical.
        float fovH = 2 * Mathf.Atan(Mathf.Tan(fovW / 2) * ratio);
        camera.fieldOfView = fovH * Mathf.Rad2Deg;
    }
}
