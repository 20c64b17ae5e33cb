/*
 * Switches ControlCam to its last camera when a bot-tagged collider enters this trigger.
 */
using UnityEngine;

public class lose : MonoBehaviour {
    ControlCam cc;
    // Use this for initialization
    void Start () {
        cc = FindObjectOfType<ControlCam>();
    }
	
	void OnTriggerEnter (Collider other) {
        if (other.tag == "bot")
        {
            cc.Cam(cc.cam.Length - 1);
            
        }
	}
}
