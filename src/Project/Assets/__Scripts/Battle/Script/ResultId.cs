/*
 * Holds result id constants, where NONE is 0.
 */
namespace BriroTia
{
    public static class ResultId
    {
        public const int NONE = 0;
    }
}
