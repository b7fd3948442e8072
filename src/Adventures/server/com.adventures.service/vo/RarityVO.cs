/*
 * An identifiable rarity entry with an id, a name and a hex color string. The id and name can be
 * reassigned after construction, while the color is readonly. The color string is stored as given,
 * with no format check.
 */
namespace BriroTia
{
    public class RarityVO : IIdentifiableItemVO
    {

        #region Fields

        private int id;

        private string name;

        private readonly string hexcolor;
        #endregion

        #region Constructors

        public RarityVO(int id, string name, string hexcolor)
        {
            this.id = id;
            this.name = name;
            this.hexcolor = hexcolor;
        }

        #endregion

        #region Properties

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

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string HexColor
        {
            get
            {
                return hexcolor;
            }
        }

        #endregion

    }
}
