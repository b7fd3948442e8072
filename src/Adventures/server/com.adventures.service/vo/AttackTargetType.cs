/*
 * Flag values are powers of two and combine, e.g. Tower | Wall = 6.
 */
using System;

namespace BriroTia
{
    [Flags]
    public enum AttackTargetType
    {
        Main = 1,
        Tower = 2,
        Wall = 4
    }
}
