using UnityEngine;

public class rndsound : MonoBehaviour {
    public GameObject[] sound;
	// Use this for initialization
	void Start () {
        
               
	}
	
	// Update is called once per frame
	void Update () {
	    // Enables exactly one sound object every 200 frames. This ignores Time.timeScale, so it
	    // also runs while paused.
	    if (Time.frameCount % 200 == 1)
        {
            int a = Random.Range(0, sound.Length);
            for (int i = 0; i < sound.Length; i++)
            {
                if (i == a) sound[i].SetActive(true);
                else sound[i].SetActive(false);
            }
            
        }
	}
}
