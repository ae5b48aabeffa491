/*
 * Camera mode fields that the example prints and the tests check.
 */
using UnityEngine;

public class CamManager : MonoBehaviour {

    public bool switch_cam;
    public bool change_cam;
    public int cam_pos_id;
}
