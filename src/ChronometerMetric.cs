/*
 * Medal condition that grades the chronometer's static time in seconds against three limits; each
 * check passes when the time is at or below its limit.
 */
using UnityEngine;

public class ChronometerMetric : MedalAction
{
    [Header("Medals")]
    [SerializeField] private uint maxTimeGold;
    [SerializeField] private uint maxTimeSilver;
    [SerializeField] private uint maxTimeBroze;

    public override bool CheckGold()
    {
        return Chronometer.time <= maxTimeGold;
    }

    public override bool CheckSilver()
    {
        return Chronometer.time <= maxTimeSilver;
    }

    public override bool CheckBronze()
    {
        return Chronometer.time <= maxTimeBroze;
    }
}
