/*
 * Zenject signal carrying a Ref<bool> that chooses how the season-end scene is entered.
 */
using UnityEngine;
using Zenject;
using UnityEngine.SceneManagement;

namespace BriroTia
{
    public class ShowSeasonEndPopupCommand : Signal<ShowSeasonEndPopupCommand, Ref<bool>>
    {
        
    }
}
