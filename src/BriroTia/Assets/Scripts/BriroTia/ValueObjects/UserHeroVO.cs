/*
 * Holds per-user state for one hero: level, tokens, deck index, new and unlocked flags, stone id
 * and stone end time. Once HeroVO is attached, it also looks up the current level data and the
 * upgrade price from it.
 */
using UniRx;

namespace BriroTia
{
  public class UserHeroVO
  {
    private readonly int id;
    private int level;
    private int tokens;
    private int deckindex;
    private bool isnew;
    private bool isjustunlocked;
    private int stoneid;
    private float activestoneendtime;

    /// <summary>
    /// These are UniRx ReactiveProperty values for subscribers. The IsNew setter does not write
    /// IsNewReactive, and no property here writes DataChanged.
    /// </summary>
    public UniRx.ReactiveProperty<bool> IsNewReactive = new UniRx.ReactiveProperty<bool>();
    public ReactiveProperty<bool> DataChanged = new ReactiveProperty<bool>();

    /// <summary>
    /// DeckIndex defaults to -1 when it is not given.
    /// </summary>
    public UserHeroVO(int id, int level, int tokens, int deckindex = -1, bool isnew = false, bool isjustunlocked = false, int stoneid = 0,
      float activestoneendtime = 0)
    {
      this.id = id;
      this.level = level;
      this.tokens = tokens;
      this.deckindex = deckindex;
      this.isnew = isnew;
      this.isjustunlocked = isjustunlocked;
      this.stoneid = stoneid;
      this.activestoneendtime = activestoneendtime;
    }

    #region New Data
    public HeroVO HeroVO { get; set; }
    /// <summary>
    /// HeroVO must be set first. The lookup uses Level as the key, so Level 0 throws
    /// KeyNotFoundException unless Levels holds key 0.
    /// </summary>
    public HeroLevelVO CurrentLevel { get => this.HeroVO.Levels[Level]; }
    /// <summary>
    /// Level 0 or below uses HeroVO.InitialTokenPrice, while Level 2 uses
    /// Levels[2].TokenUpgradePrice.
    /// </summary>
    public int TokenUpgradePrice { get => Level > 0 ? this.HeroVO.Levels[Level].TokenUpgradePrice : this.HeroVO.InitialTokenPrice; }
    #endregion

    public int Id => id;
    public int Level { get => level; set => level = value; }
    public int Tokens { get => tokens; set => tokens = value; }
    public int DeckIndex { get => deckindex; set => deckindex = value; }
    public bool IsNew { get => isnew; set => isnew = value; }
    public bool IsJustUnlocked { get => isjustunlocked; set => isjustunlocked = value; }
    public int StoneId { get => stoneid; set => stoneid = value; }
    public float ActiveStoneEndTime { get => activestoneendtime; set => activestoneendtime = value; }
  }
}
