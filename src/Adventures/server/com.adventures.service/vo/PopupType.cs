namespace BriroTia
{
    public enum PopupType
    {
    }
}
