namespace BriroTia
{
    public enum ResourceType
    {
        Soft1,
        Soft2,
        Premium,
        Special1,
        Count
    }
}
