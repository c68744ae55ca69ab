/// <summary>
/// 面板类型
/// </summary>
public enum PanelType
{
    /// <summary>
    /// None is declared first, so it is zero and is the default value of any unset PanelType field.
    /// </summary>
    None,
    SaberPanel,
    MainPanel,
    StagePanel,
    SkinPanel,
    SettingPanel,
    BattlePanel,
    FailPanel,
    CastPanel,
    QuitPanel,
    PausePanel,
    RankingPanel
}
