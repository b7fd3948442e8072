/*
 * Stores an int value, an int amount and a CrateRewardType, each fixed by the constructor. Since
 * CrateRewardType names no members, Type is 0 unless an integer is cast to the enum.
 */
namespace BriroTia
{
    public class CrateRewardVO
    {
        #region Fields

        private readonly int value;
        private readonly int amount;
        private readonly CrateRewardType type;

        #endregion

        #region Constructors

        public CrateRewardVO(int value, int amount, CrateRewardType type)
        {
            this.value = value;
            this.amount = amount;
            this.type = type;
        }

        #endregion

        #region Properties

        public int Value            { get { return value; } }
        public int Amount           { get { return amount; } }
        public CrateRewardType Type { get { return type; } }

        #endregion
    }
}
