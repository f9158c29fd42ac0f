using UnityEngine;

public class RailgunCounter : MedalAction
{
    public static uint countRailgun;
    [Header("Medals")]
    [SerializeField] private uint maxRailgunGold;
    [SerializeField] private uint maxRailgunSilver;
    [SerializeField] private uint maxRailgunBroze;

    void Awake()
    {
        // The static count survives scene loads, so it is zeroed when this wakes. Tiers pass while
        // the count is at or below each limit.
        countRailgun = 0;
    }


    public override bool CheckGold()
    {
        return countRailgun <= maxRailgunGold;
    }

    public override bool CheckSilver()
    {
        return countRailgun <= maxRailgunSilver;
    }

    public override bool CheckBronze()
    {
        return countRailgun <= maxRailgunBroze;
    }
}
