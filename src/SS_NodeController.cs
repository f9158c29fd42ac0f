using UnityEngine;

/// <summary>
/// The chain of the forward-kinematics puzzle. One node at a time is the current one that turns.
/// </summary>
public class SS_NodeController : MonoBehaviour
{
    public static SS_NodeController instance;
    public GameObject[] nodes;
    private int currentNode;

    private void Awake()
    {
        instance = this;
    }

    public GameObject GetCurrentNode()
    {
        return nodes[currentNode];
    }

    public void ChangeNode()
    {
        // After the last node comes the first again.
        currentNode = (currentNode + 1) % nodes.Length;
    }
}
