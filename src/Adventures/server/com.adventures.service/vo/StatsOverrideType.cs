namespace BriroTia
{
    /// <summary>
    /// Override targets: Building is 0 and DefensiveMinion is 1.
    /// </summary>
    public enum StatsOverrideType
    {
        Building,
        DefensiveMinion
    }
}
