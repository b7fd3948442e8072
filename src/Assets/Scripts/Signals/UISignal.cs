/*
 * Declares twenty-seven UI signal types. Some carry a raw bool and others a Ref<bool>, so a
 * handler's parameters must match each signal's exact argument types.
 */
using System;
using System.Collections.Generic;
using BriroTia;
using UnityEngine;
using Zendenor;
using Zenject;

namespace UISignal
{
    /// <summary>
    /// Shares the signature Type, string, bool with ShowPopupSignal. Distinct types keep adding
    /// content apart from showing a popup.
    /// </summary>
    public class AddPopupContentSignal : Signal<AddPopupContentSignal, Type, string, bool> { }
    public class BackButtonPressed : Signal<BackButtonPressed, Popup> { }
    public class BlockScreenSignal : Signal<BlockScreenSignal, bool> { }
    /// <summary>
    /// Carries two ints, and their order is fixed by this declaration.
    /// </summary>
    public class ChangeHeroTowerSelectedHero : Signal<ChangeHeroTowerSelectedHero, int, int> { }
    public class CheckPopupToOpensignal : Signal<CheckPopupToOpensignal> { }
    public class ColonyDestroyedSignal : Signal<ColonyDestroyedSignal, bool> { }
    public class ContextMenuOnClickSignal : Signal<ContextMenuOnClickSignal> { }
    /// <summary>
    /// Carries the whole GetLeagueDetailsResponseVO, the class that also holds the league-detail
    /// key constants.
    /// </summary>
    public class DisplayLeagueInfosSignal : Signal<DisplayLeagueInfosSignal, GetLeagueDetailsResponseVO> { }
    public class DisplayMessageSignal : Signal<DisplayMessageSignal, string, MessageType> { }
    public class DisplayQuestProgressSignal : Signal<DisplayQuestProgressSignal, QuestProgressVO, float> { }
    public class HidePopupSignal : Signal<HidePopupSignal, Popup> { }
    public class HideScoutInformations : Signal<HideScoutInformations> { }
    public class OnCreateRewardClose : Signal<OnCreateRewardClose> { }
    /// <summary>
    /// Carries a list of CrateOpeningVO followed by two Ref&lt;bool&gt;.
    /// </summary>
    public class OpenCrateSignal : Signal<OpenCrateSignal, IList<CrateOpeningVO>, Ref<bool>, Ref<bool>> { }
    public class QuestsChangedSignal : Signal<QuestsChangedSignal> { }
    public class SelectTabSignal : Signal<SelectTabSignal, Ref<TabName>> { }
    public class SetHUDEnabledSignal : Signal<SetHUDEnabledSignal, Ref<bool>> { }
    public class SetRoomCameraAnchorSignal : Signal<SetRoomCameraAnchorSignal, Ref<bool>, Ref<int>> { }
    public class SetVIPModeSignal : Signal<SetVIPModeSignal, Ref<bool>> { }
    public class ShowLeagueInfo : Signal<ShowLeagueInfo, LeagueVO> { }
    public class ShowNewStandingSignal : Signal<ShowNewStandingSignal> { }
    public class ShowPopupSignal : Signal<ShowPopupSignal, Type, string, bool> { }
    public class ShowShopSignal : Signal<ShowShopSignal, Ref<bool>> { }
    public class ShowToolTip : Signal<ShowToolTip, string, Ref<Vector3>> { }
    public class SwitchTabSignal : Signal<SwitchTabSignal, Ref<bool>> { }
    public class UpdateNotification : Signal<UpdateNotification> { }
    public class UpdateSpeedUpSignal : Signal<UpdateSpeedUpSignal> { }
}
