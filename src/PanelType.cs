/*
 * The UI panels; each value is also the name of the panel's prefab in Resources.
 */
public enum PanelType
{
    StartView,
    LevelView,
    TaskView,
    GameView,
    EndView,
    End2View,
    RelaseView,
    SettingView,
    SkinView,
    GoldView,
    Gold2View,//a second GoldView
    SkillView,
    EnergyView,//TiLiView
    HaopingView,
}
