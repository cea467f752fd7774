/// <summary>
/// Every screen; each name is also its package, its component and its class.
/// </summary>
public enum UIPanelType
{
    MainPanel,
    SetPanel,
    ShopPanel,
    BattlePanel,
    GoldPanel,
    EggPanel,
    ParkPanel,
    MatePanel,
    GameFirePanel,
    GameFuHuoPanel,
    GameOverPanel,
}
