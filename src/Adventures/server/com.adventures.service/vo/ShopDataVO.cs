/*
 * Bundles one OfferVO and a list of PackVO, both readonly references set in the constructor. The
 * list is the caller's own and stays mutable, so packs added or removed through it show up here.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class ShopDataVO
    {
        #region Fields

        private readonly OfferVO offer;

        private readonly List<PackVO> packs;

        #endregion

        #region Constructors

        public ShopDataVO(OfferVO offer, List<PackVO> packs)
        {
            this.offer = offer;
            this.packs = packs;
        }

        #endregion

        #region Properties

        public OfferVO Offer
        {
            get
            {
                return offer;
            }
        }

        public List<PackVO> Packs
        {
            get
            {
                return packs;
            }
        }

        #endregion

    }
}
