/*
 * Zenject signal with no arguments for the player rename screen.
 */
using Zenject;

namespace BriroTia
{
    public class ShowPlayerRenameCommand : Signal<ShowPlayerRenameCommand> { }
}
