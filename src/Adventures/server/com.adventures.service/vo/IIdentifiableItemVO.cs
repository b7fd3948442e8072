/*
 * Shared contract for records that expose an integer Id, such as DailyRewardVO.
 */
namespace BriroTia
{
    public interface IIdentifiableItemVO
    {
        int Id { get; }
    }
}
