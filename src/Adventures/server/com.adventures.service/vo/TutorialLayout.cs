namespace BriroTia
{
    /// <summary>
    /// No members are declared, so only 0 can be its value.
    /// </summary>
    public enum TutorialLayout
    {
    }
}
