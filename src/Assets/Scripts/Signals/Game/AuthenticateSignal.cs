/*
 * Declares a Zenject signal that carries an AuthenticaticationResponseVO payload to subscribers.
 */
using Zenject;

namespace BriroTia
{
    public class AuthenticateSignal : Signal<AuthenticateSignal, AuthenticaticationResponseVO>
    {
    }
}
