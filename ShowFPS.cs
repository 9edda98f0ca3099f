/*
 * Counts frames and, once more than f_UpdateInterval seconds of real time have passed, writes the
 * average frame rate and the Photon ping to fps_UILabel. Because it uses realtimeSinceStartup,
 * Time.timeScale does not affect the reading.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour 
{ 
    private float f_UpdateInterval = 1;              
    private float f_LastInterval;
    private int i_Frames = 0;
    private int f_Fps;

    public UILabel fps_UILabel;

    void Start()
    {
        f_LastInterval = Time.realtimeSinceStartup;
        i_Frames = 0;
    }

    void Update()
    {
        ++i_Frames;
        if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
        {
            // For example, 58 frames over 1.02 s gives 56.86, which rounds to 57.
            f_Fps = Mathf.RoundToInt(i_Frames / (Time.realtimeSinceStartup - f_LastInterval));
            i_Frames = 0;
            f_LastInterval = Time.realtimeSinceStartup;
			
            fps_UILabel.text = "FPS:" + f_Fps.ToString() + "  Ping:" + PhotonNetwork.GetPing();
        }
    }
}
