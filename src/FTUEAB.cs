/*
 * Defines the client-side A/B test reported as "ftue_type", with four groups that each carry one
 * FTUEGroupType scheme. SetGroups fills the inherited m_groups list, and Instance returns the
 * typed instance kept by ClientAB.
 */
using UnityEngine;

using Core.Events;
using Core.Utils;
using Core.Localisation;
using Core.Analytics;

using Evrario;

public class FTUEAB : ClientAB
{
    public static FTUEAB Instance
    {
        get { return GetTypedInstance<FTUEAB>(); }
    }

    // Groups the customisable parameters for each version
    public class FTUEGroup : Group
    {
        public FTUEGroupType scheme;

        public FTUEGroup(string name, int weight, FTUEGroupType ftueGroupType) : base(name, weight)
        {
            scheme = ftueGroupType;
        }
    }

    public enum FTUEGroupType
    {
        INFINITE_PLANE = 0,
        SIMPLE_LEVEL,
        PRE_RACE_VIDEO,
        PRE_RACE_VIDEO_AND_SIMPLE_LEVEL
    }

    protected override void SetGroups()
    {
        // Each group has weight 25, so the four share a total weight of 100 and each holds a
        // quarter of it. Changing one weight shifts that group's share against the other three.
        m_groups.Add(new FTUEGroup(GROUP_A_NAME, 25, FTUEGroupType.INFINITE_PLANE));
        m_groups.Add(new FTUEGroup(GROUP_B_NAME, 25, FTUEGroupType.SIMPLE_LEVEL));
        m_groups.Add(new FTUEGroup(GROUP_C_NAME, 25, FTUEGroupType.PRE_RACE_VIDEO));
        m_groups.Add(new FTUEGroup(GROUP_D_NAME, 25, FTUEGroupType.PRE_RACE_VIDEO_AND_SIMPLE_LEVEL));
    }

    public override string GetClientABTestName()
    {
        return FTUE_TYPE_AB_TEST;
    }

    private const string FTUE_TYPE_AB_TEST = "ftue_type";

    private const string GROUP_A_NAME = "A";
    private const string GROUP_B_NAME = "B";
    private const string GROUP_C_NAME = "C";
    private const string GROUP_D_NAME = "D";
}
