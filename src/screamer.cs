using UnityEngine;

public class screamer : MonoBehaviour {
    public GameObject scremhead;
    int fastSign, slowSign;
    ControlCam cc;
	// Use this for initialization
	void Start () {
        cc = FindObjectOfType<ControlCam>();
        Vector3 relativePos = scremhead.transform.position - transform.position;
        transform.rotation = Quaternion.LookRotation(relativePos);
        fastSign = 1;
        slowSign = -1;
        scremhead.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () {
	// fastSign flips every 5 frames and slowSign every 10, so the head steps 0.01 along each axis
	// in a shaking pattern.
	if (Time.frameCount % 5 == 1)
        {
            fastSign = -fastSign;
        }
        if (Time.frameCount % 10 == 1)
        {
            slowSign = -slowSign;
        }
        // This is not scaled by time, so the shake goes on after the pause.
        scremhead.transform.Translate(0.01f * fastSign * slowSign, 0.01f * fastSign * slowSign, 0.01f * fastSign * slowSign);
        // frameCount is global, so this can fire anywhere within 300 frames of the screamer being
        // enabled.
        if (Time.frameCount % 300 == 1)
        {
            cc.Lose.SetActive(true);
            Time.timeScale = 0;
        }
    }
}
