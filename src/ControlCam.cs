using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's camera desk. Shows one camera view at a time, drains the energy bar and counts the
/// frames that the hunt rules of botcontroller read.
/// </summary>
public class ControlCam : MonoBehaviour
{
    // The second-to-last view skips the visibility checks, and the last one is the lose view.
    public GameObject[] cam;
    public int activCam;
    public GameObject Lose;
    public Image energy;
    public int timer;

    void Update()
    {
        if (Time.timeScale > 0)
        {
            timer++;
            energy.fillAmount -= 0.0001f;
        }
    }

    /// <summary>
    /// Makes cam[c] the only active view. Called by the camera buttons and by lose.
    /// </summary>
    public void Cam(int c)
    {
        activCam = c;
        for (int i = 0; i < cam.Length; i++)
        {
            cam[i].SetActive(i == c);
        }
    }
}
