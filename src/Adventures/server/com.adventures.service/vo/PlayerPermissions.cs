/*
 * A flags enum; ChatModerator is 1, which leaves 0 for no permissions.
 */
using System;

namespace BriroTia
{
    [Flags]
    public enum PlayerPermissions
    {
        ChatModerator = 1
    }
}
