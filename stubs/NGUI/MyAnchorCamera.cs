// Stand-in for the game's MyAnchorCamera: fits a UI camera to a screen designed at
// suitableUI_width x suitableUI_height, so the whole design area stays visible.
using UnityEngine;

public class MyAnchorCamera : MonoBehaviour
{
    public int suitableUI_width = 1280;
    public int suitableUI_height = 720;

    void Update()
    {
        Camera cam = GetComponent<Camera>();
        if (cam == null || Screen.width <= 0 || Screen.height <= 0 || suitableUI_height <= 0)
        {
            return;
        }
        float design = (float)suitableUI_width / suitableUI_height;
        float screen = (float)Screen.width / Screen.height;
        // A narrower screen than designed shows more height, so the width still fits.
        cam.orthographicSize = screen < design ? design / screen : 1f;
    }
}
