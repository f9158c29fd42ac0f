using UnityEngine;

public class GrapplingCounter : MedalAction
{
    /// <summary>
    /// Public static, so other code can add to it and BothGrappedMetrics can read it; Awake zeroes
    /// it when this component wakes, and each check passes when it is at or below that medal's
    /// limit.
    /// </summary>
    public static uint countGrappling;
    [Header("Medals")]
    [SerializeField] private uint maxGrapplingGold;
    [SerializeField] private uint maxGrapplingSilver;
    [SerializeField] private uint maxGrapplingBroze;
    void Awake()
    {
        countGrappling = 0;
    }


    public override bool CheckGold()
    {
        return countGrappling <= maxGrapplingGold;
    }

    public override bool CheckSilver()
    {
        return countGrappling <= maxGrapplingSilver;
    }

    public override bool CheckBronze()
    {
        return countGrappling <= maxGrapplingBroze;
    }
}
