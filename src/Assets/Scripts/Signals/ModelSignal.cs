/*
 * Declares the Zenject signal types that models fire when their data changes.
 */
using BriroTia;
using UnityEngine;
using Zendenor;
using Zenject;

namespace ModelSignal
{
    /// <summary>
    /// Fired by ChatModel after every add or remove. It carries no data, so listeners must read
    /// ChatModel.Messages for the content.
    /// </summary>
    public class ChatMessagesChangedSignal : Signal<ChatMessagesChangedSignal> { }
    public class DisplayCollectXpSignal : Signal<DisplayCollectXpSignal> { }
    public class DisplayCollectedHeroTokenSignal : Signal<DisplayCollectedHeroTokenSignal, Ref<Vector3>> { }
    public class DisplayCollectedResourcesSignal : Signal<DisplayCollectedResourcesSignal, ResourceType, Vector3> { }
    public class GameDataModelReadySignal : Signal<GameDataModelReadySignal> { }
    public class HeroCardUpdateSignal : Signal<HeroCardUpdateSignal> { }
    public class LanguageReadySignal : Signal<LanguageReadySignal> { }
    public class MapModelChangedSignal : Signal<MapModelChangedSignal> { }
    /// <summary>
    /// The three slot signals share the SlotVO payload. Separate types let a handler choose which
    /// kind of slot change it hears.
    /// </summary>
    public class MapModelSlotChangedSignal : Signal<MapModelSlotChangedSignal, SlotVO> { }
    public class MapModelSlotCreateSlotSignal : Signal<MapModelSlotCreateSlotSignal, SlotVO> { }
    public class MapModelSlotDeletedSignal : Signal<MapModelSlotDeletedSignal, SlotVO> { }
    public class MothershipChangedSignal : Signal<MothershipChangedSignal> { }
    public class PlayerLevelUpsignal : Signal<PlayerLevelUpsignal> { }
    public class PlayerModelInitializedSignal : Signal<PlayerModelInitializedSignal> { }
    /// <summary>
    /// Carries four values in order: a ResourcesVO, a ResourcesReason, an int and a bool.
    /// </summary>
    public class ResourcesModelResourcesUpdatedSignal : Signal<ResourcesModelResourcesUpdatedSignal, ResourcesVO, ResourcesReason, int, bool> { }
    public class ServerModelReadySignal : Signal<ServerModelReadySignal> { }
    /// <summary>
    /// Carries the same UserActionsCountersVO that AchievementModel.ValidateIncrementalAchievements
    /// takes. UpdateReachAchivement carries nothing, matching ValidateReachAchievements.
    /// </summary>
    public class UpdateIncrementalAchievement : Signal<UpdateIncrementalAchievement, UserActionsCountersVO> { }
    public class UpdateReachAchivement : Signal<UpdateReachAchivement> { }
}
