namespace BriroTia
{
    /// <summary>
    /// Has no members and holds nothing beyond its type.
    /// </summary>
    public class LoggerServiceResponseVO : IServiceResponseVO
    {
        public LoggerServiceResponseVO()
        {
        }
    }
}
