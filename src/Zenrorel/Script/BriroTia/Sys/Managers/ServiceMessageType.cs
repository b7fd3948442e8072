/*
 * Lists the kinds a service message can have, from season and resource changes to chat,
 * maintenance, time updates and battle reports.
 */
namespace BriroTia
{
    public enum ServiceMessageType
    {
        SeasonEnded,
        ResourcesChanged,
        ShowPopup,
        DisplayMessage,
        HeroesChanged,
        ExperienceChanged,
        CrownCrateChanged,
        FTUETriggered,
        QuestProgress,
        Maintenance,
        ChatMessage,
        PVEChanged,
        OperationsChanged,
        UserActionsCountersChanged,
        UpdateUTCTime,
        NewBattleReports
    }
}
