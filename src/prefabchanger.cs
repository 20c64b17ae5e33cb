/*
 * While the game is unpaused and a collider blocks the line to the active camera, this enables one
 * random object from prefab every 600 frames and disables the rest. It uses the same
 * rename-and-raycast visibility test as botcontroller, and skips it while the second-to-last
 * camera is active.
 */
using UnityEngine;

public class prefabchanger : MonoBehaviour
{
    public bool isActive;
    ControlCam cc;
    public GameObject[] prefab;
    // Use this for initialization
    void Start()
    {
        cc = FindObjectOfType<ControlCam>();
    }

    void Update()
    {if (Time.timeScale > 0)
        {
            visible();
            if (isActive)
            {
                if (Time.frameCount % 600 == 1)
                {
                    int c = Random.Range(0, prefab.Length);
                    // Disables every object and enables only the chosen index, so exactly one
                    // stays active; an empty array changes nothing.
                    for (int i = 0; i < prefab.Length; i++)
                    {
                        prefab[i].SetActive(false);
                        if (i == c) prefab[i].SetActive(true);
                    }
                }
            }
        }
    }
    void visible()
    {
        name = "Camera";
        if (cc.activCam != cc.cam.Length - 2)
        {
            RaycastHit[] hits;
            Vector3 direction = cc.cam[cc.activCam].transform.position - transform.position;
            float distance = direction.magnitude;

            hits = Physics.RaycastAll(transform.position, direction, distance);
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.name != "Camera") name = hits[i].collider.name;
            };

            if (name != "Camera")
            {
                isActive = true;
            }
            else isActive = false;
        }
    }
}
