/*
 * A service response that reports a ResourcesVO together with a ResourcesReason, an int id, a
 * second ResourcesVO exposed as MaxResourcesVO, and a flag. Both ResourcesVO references, the
 * reason and the id can be reassigned through setters; only the flag is readonly.
 */
namespace BriroTia
{
    public class ResourcesResponseVO: IServiceResponseVO
    {
        #region Fields

        private ResourcesVO resourcesvo;

        private ResourcesReason reason;

        /// <summary>
        /// Stored next to Reason, but no link between the two is enforced here.
        /// </summary>
        private int id;

        private ResourcesVO maxresourcesvo;

        /// <summary>
        /// The only readonly field. FirstHCSpent has no setter, so this value is fixed once the
        /// object is built.
        /// </summary>
        private readonly bool firsthcspent;

        #endregion

        #region Constructors

        /// <summary>
        /// Both ResourcesVO arguments are stored by reference. Later Set, Increase or Decrease
        /// calls on those objects change what this response reports.
        /// </summary>
        public ResourcesResponseVO(ResourcesVO resourcesvo, ResourcesReason reason, int id, ResourcesVO maxresourcesvo, bool firsthcspent)
        {
            this.resourcesvo = resourcesvo;
            this.reason = reason;
            this.id = id;
            this.maxresourcesvo = maxresourcesvo;
            this.firsthcspent = firsthcspent;
        }

        #endregion

        #region Properties

        public ResourcesVO ResourcesVO
        {
            get
            {
                return resourcesvo;
            }
            set
            {
                resourcesvo = value;
            }
        }

        public ResourcesReason Reason
        {
            get
            {
                return reason;
            }
            set
            {
                reason = value;
            }
        }

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public ResourcesVO MaxResourcesVO
        {
            get
            {
                return maxresourcesvo;
            }
            set
            {
                maxresourcesvo = value;
            }
        }

        public bool FirstHCSpent
        {
            get
            {
                return firsthcspent;
            }
        }

        #endregion
    }
}
