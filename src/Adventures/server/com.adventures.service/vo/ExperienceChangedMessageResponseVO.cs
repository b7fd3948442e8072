/*
 * Service response carrying an updated LevelInfosVO; the reference is stored once and exposed
 * read-only.
 */
namespace BriroTia
{
    public class ExperienceChangedMessageResponseVO : IServiceResponseVO
    {
        #region Fields

        private readonly LevelInfosVO levelInfos;

        #endregion

        #region Constructors

        public ExperienceChangedMessageResponseVO(LevelInfosVO levelInfos)
        {
            this.levelInfos = levelInfos;
        }

        #endregion

        #region Properties

        public LevelInfosVO LevelInfos { get { return levelInfos; } }

        #endregion
    }
}
