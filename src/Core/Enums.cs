/*
 * Message, Page, StaticType and ReferenceType are the keys the rest of the code switches on:
 * messages passed to Reaction and Event, pages for UI requests, slots in StaticContainer and
 * collections in DataContainer and ReferencesContainerBase.
 */
namespace CyreLor
{
    public enum Message
    {
        SignIn,
        SetPage,
        RequestPage,
        ToBattle,
        Timer,
        SetTeamScore,
        BattleTime,
        Choose,
        Axis,
        Zoom,
        ZoomPercent,
        SwitchCamera,
        UpdateAmmo,
        GrenadesUse,
        TurretUse,
        ServerClick,
        LocalClick
    }

    public enum Page
    {
        Base,
        Main,
        Battle,
        Shop,
        DailyBonus,
        ServerData,
        Tournament
    }

    public enum StaticType
    {
        UI,
        Input,
        GameManager,
        EventsQueue,
        SetsContainer,
        DataContainer
    }

    public enum GameMode
    {
        Battle
    }

    public enum GamePhase
    {
        Battle
    }

    public enum ReferenceType
    {
        Resources,
        RewardsCounter,
        Cards,
        CardSlots,
        Tops
    }
}
