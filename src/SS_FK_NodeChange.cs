using UnityEngine;

public class SS_FK_NodeChange : MonoBehaviour
{
    private SS_NodeController nodeController;

    // Start is called before the first frame update
    void Start()
    {
        // Cached in Start, so SS_NodeController.instance must already be set by then.
        nodeController = SS_NodeController.instance;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player") {
            nodeController.ChangeNode();
        }
    }
}
