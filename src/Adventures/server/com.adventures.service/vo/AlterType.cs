/*
 * Enum with no named members; its only ordinary value is zero.
 */
namespace BriroTia
{
    public enum AlterType
    {
    }
}
