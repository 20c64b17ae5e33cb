/*
 * Pushes the Rigidbody with a random horizontal impulse of up to 10 every 50 frames while no
 * camera renders it. While it is rendered, it is held kinematic.
 */
using UnityEngine;

public class randommove : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (Time.timeScale > 0)
        {
            // isVisible is true if any camera renders the object, including the scene view in the
            // editor.
            if (!gameObject.GetComponent<Renderer>().isVisible)
            {
                if (Time.frameCount % 50 == 1)
                {
                    transform.GetComponent<Rigidbody>().isKinematic = false;
                    transform.GetComponent<Rigidbody>().AddForce(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f), ForceMode.Impulse);
                }
            }
            else transform.GetComponent<Rigidbody>().isKinematic = true;
        }
	}
}
