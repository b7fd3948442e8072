namespace BriroTia
{
    /// <summary>
    /// Has no members; only the default value 0 exists.
    /// </summary>
    public enum TutorialScenarioTriggerType
    {
    }
}
