/*
 * Abstract MonoBehaviour base for battle managers, exposing the battle's unit and building AI
 * lists.
 */
using System.Collections.Generic;
using BriroTia;
using UnityEngine;

namespace BriroTia
{
    public abstract class BattleManager : MonoBehaviour, IBattleManager
    {
        public abstract List<UnitAI> Units { get; protected set; }
        public abstract List<BuildingAI> Buildings { get; }
    }
}
