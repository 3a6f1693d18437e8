/*
 * Empty component: Start and Update have no bodies, so it does nothing.
 */
using UnityEngine;

public class BGMManager : MonoBehaviour
{
    void Start()
    {
    
    }
    
    void Update()
    {
    
    }
}
