using UnityEngine;

public class ScaleController {

    // The screens are drawn for a 1280-pixel-wide design: every value scales with the screen's width.
    public static Rect scaledRect(float x, float y, float width, float height)
    {
        float scale = Screen.width / 1280f;
        return new Rect(x * scale, y * scale, width * scale, height * scale);
    }
}
