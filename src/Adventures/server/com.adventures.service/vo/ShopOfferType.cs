/*
 * Offer highlight kinds; Regular is 0 and so is the default.
 */
namespace BriroTia
{
    public enum ShopOfferType
    {
        Regular,
        MostPopular,
        BestOffer
    }
}
