namespace BriroTia
{
    /// <summary>
    /// An empty enum; the only value is the default, 0.
    /// </summary>
    public enum SkillType
    {
    }
}
