/*
 * Defines one minion type: combat settings, effect, prefab and audio asset ids, patrol minion id,
 * passive skill id, MinionBehaviour and detection tag lists. Most values are readonly and fixed by
 * the constructor; only the tag lists and the spawn effect id can be reassigned. Level data, the
 * projectile and the passive skill object are attached afterwards through the New Data properties.
 */
using System.Collections.Generic;

namespace BriroTia
{
  public class MinionVO : IIdentifiableItemVO
  {
    private readonly int id;
    private readonly string name;
    private readonly int projectileid;
    private readonly int prefabassetid;
    private readonly AttackType attacktype;
    private readonly AttackTargetType priority;
    private readonly int size;
    private readonly int onattackeffectid;
    private readonly int ondestroyedeffectid;
    /// <summary>
    /// Both tag lists are kept by reference as passed in, so changes to the caller's lists show
    /// here.
    /// </summary>
    private List<string> detectiontags;
    private List<string> detectabletags;
    private int onspawneffectid;
    private readonly int patrolminionid;
    private readonly int passiveskillid;
    private readonly MinionBehaviour behaviour;
    private readonly int audioprefabassetid;

    /// <summary>
    /// A public field created empty for every instance and separate from DetectionTags and
    /// DetectableTags. The constructor does not fill it.
    /// </summary>
    public IList<string> tag = new List<string>();

    public MinionVO(int id, string name, int projectileid, int prefabassetid, AttackType attacktype, AttackTargetType priority, int size, 
      int onattackeffectid, int ondestroyedeffectid, List<string> detectiontags, List<string> detectabletags, int onspawneffectid, int patrolminionid,
      int passiveskillid, MinionBehaviour behaviour, int audioprefabassetid)
    {
      this.id = id;
      this.name = name;
      this.projectileid = projectileid;
      this.prefabassetid = prefabassetid;
      this.attacktype = attacktype;
      this.priority = priority;
      this.size = size;
      this.onattackeffectid = onattackeffectid;
      this.ondestroyedeffectid = ondestroyedeffectid;
      this.detectiontags = detectiontags;
      this.detectabletags = detectabletags;
      this.onspawneffectid = onspawneffectid;
      this.patrolminionid = patrolminionid;
      this.passiveskillid = passiveskillid;
      this.behaviour = behaviour;
      this.audioprefabassetid = audioprefabassetid;
    }

    #region New Data
    /// <summary>
    /// These three start null, since the constructor does not set them, and stay null until some
    /// code assigns them.
    /// </summary>
    public Dictionary<int, MinionLevelVO> Levels { get; set; }
    public ProjectileVO Projectile { get; set; }

    public PassiveSkillsVO passiveSkillVO { get; set; }
    #endregion

    #region IVO
    public int Id => id;
    public string Name => name;
    public int ProjectileId => projectileid;
    public int PrefabAssetId => prefabassetid;
    public AttackType AttackType => attacktype;
    public AttackTargetType Priority => priority;
    public int Size => size;
    public int OnAttackEffectId => onattackeffectid;
    public int OnDestroyedEffectId => ondestroyedeffectid;
    public List<string> DetectionTags { get => detectiontags; set => detectiontags = value; }
    public List<string> DetectableTags { get => detectabletags; set => detectabletags = value; }
    public int OnSpawnEffectId { get => onspawneffectid; set => onspawneffectid = value; }
    public int PatrolMinionId => patrolminionid;
    public int PassiveSkillId => passiveskillid;
    public MinionBehaviour Behaviour => behaviour;
    public int AudioPrefabAssetId => audioprefabassetid;
    #endregion
  }
}
