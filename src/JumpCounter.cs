using UnityEngine;

public class JumpCounter : MedalAction
{
    /// <summary>
    /// Public static, so other code can add to it; Awake zeroes it when this component wakes, and
    /// each medal check passes when it is at or below that medal's limit.
    /// </summary>
    public static uint countJumps;
    [Header("Medals")]
    [SerializeField] private uint maxJumpGold;
    [SerializeField] private uint maxJumpSilver;
    [SerializeField] private uint maxJumpBroze;
    void Awake()
    {
        countJumps = 0;
    }



    public override bool CheckGold()
    {
        return countJumps <= maxJumpGold;
    }

    public override bool CheckSilver()
    {
        return countJumps <= maxJumpSilver;
    }

    public override bool CheckBronze()
    {
        return countJumps <= maxJumpBroze;
    }
}
