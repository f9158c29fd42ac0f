/*
 * Medal condition that adds the railgun and grappling counters' static counts and grades the sum
 * against three inspector limits; each check passes when the sum is at or below its limit.
 */
using UnityEngine;

public class BothGrappedMetrics : MedalAction
{
    [Header("Medals")]
    [SerializeField] private uint maxRailgunGrappedGold;
    [SerializeField] private uint maxRailgunGrappedSilver;
    [SerializeField] private uint maxRailgunGrappedBroze;

    public override bool CheckGold()
    {
        return GetCount() <=  maxRailgunGrappedGold;
    }

    public override bool CheckSilver()
    {
        return GetCount() <= maxRailgunGrappedSilver;
    }

    public override bool CheckBronze()
    {
        return GetCount() <= maxRailgunGrappedBroze;
    }
    /// <summary>
    /// For example, 3 railgun uses plus 2 grapples give 5, which passes a gold limit of 5 but fails
    /// one of 4.
    /// </summary>
    private uint GetCount()
    {
        return RailgunCounter.countRailgun + GrapplingCounter.countGrappling;
    }
}
