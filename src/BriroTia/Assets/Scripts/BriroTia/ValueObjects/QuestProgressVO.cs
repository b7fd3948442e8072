/*
 * Tracks one quest held in a slot: its status, condition, progress and target values, reward,
 * start and cooldown times, description, requirement and whether it can be discarded. Every value
 * except SlotIndex can be changed after construction.
 */
namespace BriroTia
{
  public class QuestProgressVO
  {
    private QuestStatus status;
    private QuestCondition condition;
    private int progressvalue;
    private int targetvalue;
    private string name;
    private ResourcesVO reward;
    /// <summary>
    /// Readonly, so a quest keeps the slot index it was built with.
    /// </summary>
    private readonly int slotindex;
    private int endcooldowntime;
    private int starttime;
    private string description;
    private int requirement;
    private bool isdiscardable;

    public QuestProgressVO(QuestStatus status, QuestCondition condition, int progressvalue, int targetvalue, string name, ResourcesVO reward, 
      int slotindex, int endcooldowntime, int starttime, string description, int requirement, bool isdiscardable)
    {
      this.status = status;
      this.condition = condition;
      this.progressvalue = progressvalue;
      this.targetvalue = targetvalue;
      this.name = name;
      this.reward = reward;
      this.slotindex = slotindex;
      this.endcooldowntime = endcooldowntime;
      this.starttime = starttime;
      this.description = description;
      this.requirement = requirement;
      this.isdiscardable = isdiscardable;
    }

    #region New Data
    /// <summary>
    /// The constructor does not set this, so it starts false.
    /// </summary>
    public bool IsRefreshing { get; set; }
    #endregion

    #region Quest
    public QuestStatus Status { get => status; set => status = value; }
    public QuestCondition Condition { get => condition; set => condition = value; }
    /// <summary>
    /// Progress and target are stored separately. Nothing here compares them or clamps progress to
    /// the target.
    /// </summary>
    public int ProgressValue { get => progressvalue; set => progressvalue = value; }
    public int TargetValue { get => targetvalue; set => targetvalue = value; }
    public string Name { get => name; set => name = value; }
    /// <summary>
    /// The reward object is kept by reference, not copied.
    /// </summary>
    public ResourcesVO Reward { get => reward; set => reward = value; }
    public int SlotIndex => slotindex;
    public int EndCooldownTime { get => endcooldowntime; set => endcooldowntime = value; }
    public int StartTime { get => starttime; set => starttime = value; }
    public string Description { get => description; set => description = value; }
    public int Requirement { get => requirement; set => requirement = value; }
    public bool IsDiscardable { get => isdiscardable; set => isdiscardable = value; }
    #endregion
  }
}
