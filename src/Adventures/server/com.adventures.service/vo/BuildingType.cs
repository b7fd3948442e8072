/*
 * Flags combine bitwise: None is 0, and Turret | Trap gives 10.
 */
using System;

namespace BriroTia
{
    [Flags]
    public enum BuildingType
    {
        None = 0,
        MainBuilding = 1,
        Turret = 2,
        Wall = 4,
        Trap = 8,
        Spawning = 16,
        Generator = 32
    }
}
