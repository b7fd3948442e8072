using System.Collections.Generic;

namespace BriroTia
{
    public interface IBattleManager
    {
        List<UnitAI> Units { get; }
        List<BuildingAI> Buildings { get; }
    }
}
