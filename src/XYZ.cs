/// <summary>
/// Six signed axes; BuildLevel gives SS_FK_Node's rotateInAxis the value Y.
/// </summary>
public enum XYZ
{
    X,
    MinusX,
    Y,
    MinusY,
    Z,
    MinusZ
}
