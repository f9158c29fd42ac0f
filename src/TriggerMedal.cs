/*
 * Medal condition driven by one static flag: all three medals pass exactly when isTriggered is
 * true.
 */
using UnityEngine;

public class TriggerMedal : MedalAction
{
    public static bool isTriggered;

    public override bool CheckGold()
    {
        return isTriggered;
    }

    public override bool CheckSilver()
    {
        return isTriggered;
    }

    public override bool CheckBronze()
    {
        return isTriggered;
    }
}
