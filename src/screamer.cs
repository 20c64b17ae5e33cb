using UnityEngine;

public class screamer : MonoBehaviour {
    public GameObject scremhead;
    int o, oo;
    ControlCam cc;
	// Use this for initialization
	void Start () {
        cc = FindObjectOfType<ControlCam>();
        Vector3 relativePos = scremhead.transform.position - transform.position;
        Quaternion LookR = Quaternion.LookRotation(relativePos);
        transform.rotation = LookR;
        o = 1;
        oo = -1;
        scremhead.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () {
	// o flips every 5 frames and oo every 10, so the head steps 0.01 along each axis in a shaking
	// pattern.
	if (Time.frameCount % 5 == 1)
        {
            o = -o;
        }
        if (Time.frameCount % 10 == 1)
        {
            oo = -oo;
        }
        // This is not scaled by time, so the shake goes on after the pause.
        scremhead.transform.Translate(0.01f * o * oo, 0.01f * o * oo, 0.01f * o * oo);
        // frameCount is global, so this can fire anywhere within 300 frames of the screamer being
        // enabled.
        if (Time.frameCount % 300 == 1)
        {
            cc.Lose.SetActive(true);
            Time.timeScale = 0;
        }
    }
}
