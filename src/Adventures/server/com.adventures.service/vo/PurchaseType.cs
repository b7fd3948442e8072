/*
 * Purchase kinds; Normal is 0 and so is the default value.
 */
namespace BriroTia
{
    public enum PurchaseType
    {
        Normal,
        Subscription,
        FirstTimeOffer
    }
}
