using UnityEngine;

public class SS_Movement : MonoBehaviour
{
    private Vector3 startPosition;

    void Start()
    {
        startPosition = transform.position;
    }

    public void MoveOnFall()
    {
        // Back to where the player started, and one more fall for the fall medal.
        transform.position = startPosition;
        FallCounter.countFalls++;
    }
}
