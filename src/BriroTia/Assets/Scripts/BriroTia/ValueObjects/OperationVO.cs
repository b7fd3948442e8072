/*
 * Holds one operation's data: difficulty, name, ResourcesVO reward, map and environment ids,
 * cooldown end time, completion flag, star count and description. All of them can be set after
 * construction.
 */
namespace BriroTia
{
  public class OperationVO
  {
    private int difficulty;
    private string name;
    private ResourcesVO reward;
    private int pvemapid;
    private int endcooldowntime;
    private bool iscompleted;
    private int stars;
    private int environmentid;
    private string description;

    public OperationVO(int difficulty, string name, ResourcesVO reward, int pvemapid, int endcooldowntime, bool iscompleted, int stars, 
      int environmentid, string description)
    {
      this.difficulty = difficulty;
      this.name = name;
      this.reward = reward;
      this.pvemapid = pvemapid;
      this.endcooldowntime = endcooldowntime;
      this.iscompleted = iscompleted;
      this.stars = stars;
      this.environmentid = environmentid;
      this.description = description;
    }

    #region New Data
    /// <summary>
    /// The constructor does not set this, so it starts false until some code marks the operation as
    /// refreshing.
    /// </summary>
    public bool IsRefreshing { get; set; }
    #endregion

    #region Quest
    public int Difficulty { get => difficulty; set => difficulty = value; }
    public string Name { get => name; set => name = value; }
    /// <summary>
    /// The reward object is kept by reference, so changes to it are seen by every holder of this
    /// operation.
    /// </summary>
    public ResourcesVO Reward { get => reward; set => reward = value; }
    public int PVEMapId { get => pvemapid; set => pvemapid = value; }
    public int EndCooldownTime { get => endcooldowntime; set => endcooldowntime = value; }
    public bool IsCompleted { get => iscompleted; set => iscompleted = value; }
    public int Stars { get => stars; set => stars = value; }
    public int EnvironmentId { get => environmentid; set => environmentid = value; }
    public string Description { get => description; set => description = value; }
    #endregion
  }

}
