/*
 * Each frame, moves this object to the main camera's position, using the camera transform cached
 * at start.
 */
using UnityEngine;

public class SS_FollowPlayer : MonoBehaviour
{
    private Transform cameraPosition;
    
    
    void Start ()
    {
        cameraPosition = Camera.main.transform;
    }

    void Update()
    {
        transform.position = cameraPosition.position;
    }
}
