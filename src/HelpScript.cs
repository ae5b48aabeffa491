/*
 * Scales the help frame on start and destroys this object while the mouse button is held, ignoring
 * input for the first second so the frame stays up at least that long.
 */
using UnityEngine;

public class HelpScript : MonoBehaviour {
	
	public GUITexture help;
	private bool delay_done = false;
	
	// Use this for initialization
	void Start () {
        help = FindAndFit("HelpFrame");
		Invoke("Delay", 1f);
	}
    void Delay()
    {
        delay_done = true;
    }
    void Update()
    {
        if (delay_done && Input.GetMouseButton(0))
        {
            Destroy(this.gameObject);

        }

    }
    public GUITexture FindAndFit(string buttonName)
    {

        GUITexture _button = GameObject.Find(buttonName).guiTexture;
        _button.pixelInset = ScaleController.scaledRect(0, 0, _button.gameObject.guiTexture.pixelInset.width, _button.gameObject.guiTexture.pixelInset.height);
        return _button;

    }
}
