/*
 * A service request carrying a pack id, a receipt string, a signature string and an int of
 * remaining subscription time. All four are fixed at construction and exposed read-only.
 */
namespace BriroTia
{
    public class PurchasePackRequestVO: IServiceRequestVO
    {

        #region Fields

        private readonly string packid;

        /// <summary>
        /// The receipt and signature are passed through unchanged. This class neither parses nor
        /// checks them.
        /// </summary>
        private readonly string receipt;

        private readonly string signature;

        /// <summary>
        /// An int whose unit is not stated in this class. Zero or negative values are stored as
        /// given.
        /// </summary>
        private readonly int subscriptionremainingtime;

        #endregion

        #region Constructors
        
        /// <summary>
        /// The first three parameters are all strings in a row, so swapping the receipt and the
        /// signature would compile without error.
        /// </summary>
        public PurchasePackRequestVO(string packid, string receipt, string signature, int subscriptionremainingtime)
        {
            this.packid = packid;
            this.receipt = receipt;
            this.signature = signature;
            this.subscriptionremainingtime = subscriptionremainingtime;
        }

        #endregion

        #region Properties

        public string PackId
        {
            get
            {
                return packid;
            }
        }

        public string Receipt
        {
            get
            {
                return receipt;
            }
        }

        public string Signature
        {
            get
            {
                return signature;
            }
        }

        public int SubscriptionRemainingTime
        {
            get
            {
                return subscriptionremainingtime;
            }
        }

        #endregion

    }
}
