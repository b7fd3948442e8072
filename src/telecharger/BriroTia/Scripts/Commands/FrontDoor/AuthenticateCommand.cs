/*
 * A parameterless signal whose handler has no base class and only asks the GameSparks manager to
 * authenticate.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class AuthenticateCommand : Signal<AuthenticateCommand>
    {
    }

    public class AuthenticateCommandHandler
    {
        [Inject]
        private GameSparksManager manager;
        
        public void Execute()
        {
            manager.Authenticate();
        }
    }
}
