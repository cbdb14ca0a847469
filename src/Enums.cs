/*
 * Small enums and delegates shared by the game's scripts.
 */

/// <summary>
/// 游戏状态
/// </summary>
public enum E_GameState
{
    start,
    finish,
    fail,
    createLevel,
    recycleLevel,
}

/// <summary>
/// Raised when the coin count changes.
/// </summary>
public delegate void CoinEventHandler();

/// <summary>
/// How a ViewBase panel appears and goes.
/// </summary>
public enum ViewAniType
{
    None,
    Alpha,
}

/// <summary>
/// 鱼的朝向
/// </summary>
public enum FishDir
{
    left,
    right,
}

/// <summary>
/// The gift a level chest gives, cast to BoxTag Lv1..Lv3.
/// </summary>
public enum E_BoxGift
{
    blood = 1,
    Shield,
    Faster,
}

/// <summary>
/// The three gift-box slots (0, 1, 2 in the PlayerPrefs keys).
/// </summary>
public enum BoxGrid
{
    Grid0,
    Grid1,
    Grid2,
}

/// <summary>
/// The player's skins, one per skin index (0 is the starter).
/// </summary>
public enum E_SkinType
{
    Normal,
    Skin1,
    Skin2,
    Skin3,
    Skin4,
    Skin5,
}
