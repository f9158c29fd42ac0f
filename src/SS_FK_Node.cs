/*
 * While a Player-tagged collider stays in this trigger, rotates whatever node the node controller
 * reports as current about the axis chosen in the inspector. Start turns the enum into a unit
 * vector, and any other value leaves it zero.
 */
using UnityEngine;

public class SS_FK_Node : MonoBehaviour
{        
    public XYZ rotateInAxis;
    
    private Vector3 rotationAxis;
    // Start is called before the first frame update
    void Start()
    {
        switch (rotateInAxis)
        {
            case XYZ.X: rotationAxis = Vector3.right; break;
            case XYZ.MinusX: rotationAxis = -Vector3.right; break;
            case XYZ.Y: rotationAxis = Vector3.up; break;
            case XYZ.MinusY: rotationAxis = -Vector3.up; break;
            case XYZ.Z: rotationAxis = Vector3.forward; break;
            case XYZ.MinusZ: rotationAxis = -Vector3.forward; break;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.transform.tag == "Player") {
            // The fixed step is used because trigger-stay runs with physics, which gives 40
            // degrees per second of contact, or 0.8 degrees per 0.02 s step.
            SS_NodeController.instance.GetCurrentNode().transform.Rotate(rotationAxis * Time.fixedDeltaTime * 40.0f);
        }
    }
}
