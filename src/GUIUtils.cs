/*
 * Scales a named GUITexture so its pixel size follows the screen width against a 1280-pixel
 * reference, keeping its aspect ratio. The helpers pass results through shared static fields, so
 * FindAndFit must call them in a fixed order: ydashfun reads xdashval, and zfun reads xval and
 * ydashval.
 */
using UnityEngine;

public class GUIUtils : MonoBehaviour {

    private static float zval;
    private static float xval;
	
    private static float xdashval;
	
    private static float ydashval;

    public static float buttonwidth;
	
    public static float buttonheight;

    public static float pageres;
	
    public static float minscreen;
	

    static void xfun(float buttonwidth, float buttonheight)
    {

        xval = buttonwidth / buttonheight;

    }
    static void xdashfun(float buttonwidth, float pageres, float minscreen)
    {

        xdashval = buttonwidth * minscreen / pageres;

    }

    static void ydashfun(float minscreen, float xdashval)
    {

        ydashval = minscreen / xdashval;

    }
    static void zfun()
    {

        zval = xval * ydashval;

    }

    
    public static GUITexture FindAndFit(string buttonName)
    {
        float x = 1280f, y = 480f;
        GUITexture _button = GameObject.Find(buttonName).guiTexture;

        float width = _button.gameObject.guiTexture.pixelInset.width;
        float height = _button.gameObject.guiTexture.pixelInset.height;
        xfun(width, height);
        xdashfun(width,x,y);
        ydashfun(y, xdashval);
        zfun();
        // The chain reduces to width × Screen.width / 1280 and height × Screen.width / 1280: a
        // 200×100 inset on a 1920-wide screen gives ydashval 6.4 and zval 12.8, so 300×150.
        _button.pixelInset = new Rect(0, 0, Screen.width / ydashval, Screen.width / zval);

        return _button;
    }
}
