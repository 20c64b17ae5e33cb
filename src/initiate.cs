/*
 * Instantiates the assigned prefab once, when this component wakes.
 */
using UnityEngine;

public class initiate : MonoBehaviour
{
    public GameObject prefab;
    void Awake()
    {
        Instantiate(prefab);
        
    }
}
