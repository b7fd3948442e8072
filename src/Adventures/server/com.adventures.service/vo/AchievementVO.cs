/*
 * Holds one immutable integer id, set once by the constructor and exposed through Id to satisfy
 * IIdentifiableItemVO.
 */
namespace BriroTia
{
    public class AchievementVO : IIdentifiableItemVO
    {
        #region Fields

        private readonly int id;

        #endregion

        #region Constructors

        public AchievementVO(int id)
        {
            this.id = id;
        }

        #endregion

        #region Properties

        public int Id { get { return id; } }

        #endregion
    }
}
