/// <summary>
/// Each value indexes SS_BlockController.blocks, in this order.
/// </summary>
public enum Block
{
    Cube,
    Ramp,
    Bridge
}
