using UnityEngine;

public class FallCounter : MedalAction
{
    /// <summary>
    /// Public static, so other code can add to it; Awake zeroes it when this component wakes, and
    /// each medal check passes when it is at or below that medal's limit.
    /// </summary>
    public static uint countFalls;
    [Header("Medals")]
    [SerializeField] private uint maxFallsGold;
    [SerializeField] private uint maxFallsSilver;
    [SerializeField] private uint maxFallsBroze;
    void Awake()
    {
        countFalls = 0;
    }


    public override bool CheckGold()
    {
        return countFalls <= maxFallsGold;
    }

    public override bool CheckSilver()
    {
        return countFalls <= maxFallsSilver;
    }

    public override bool CheckBronze()
    {
        return countFalls <= maxFallsBroze;
    }
}
