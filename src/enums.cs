/*
 * Declares shared enumerations for match and character states, enemy kinds, hit reactions, kick
 * animations, swipe and tutorial directions, menu pages, upgrade categories and a set of
 * saved-value names.
 */
using UnityEngine;

public enum gameState
{
    playing,
    levelCompleted,
    levelFailed
}

public enum playercharacterState
{
    playing,
    dead,
    waiting,
}

public enum enemycharacterState
{
    idle,
    run,    
    hitting,
    readytoHitPlayer,
    movingBack
}

public enum enemyType
{
    _enemy1,
    _enemy2,
    _enemy3,
    _enemy4,
    _enemy5
}

/// <summary>
/// Members take implicit values from 0 in declaration order, so inserting one shifts the value of
/// every later member.
/// </summary>
public enum HitReaction
{
    OnHeadHeavy,
    OnHeadHeavy1,
    empty,
    OnHeadSmall,
    OnHeadHeavy2,
    OnStomockHeavy,
    OnStomockSmall,
    OnHeadHeavy3,
    OnStomockSmall1,
    OnStomockHeavy1,
    OncenterPoint,
    OnHeadHeavy4,
}

/// <summary>
/// Values are explicit and consecutive from 0 to 18, so casting any int in that range yields the
/// listed kick.
/// </summary>
public enum kicks   //Use the Min Value of all animations
{
    empty = 0,
    empty1 = 1,
    LegMiddle1 = 2,
    Up1 = 3,
    Up2 = 4,
    HandSpecialMiddle = 5,
    HandMiddle = 6,
    LegMiddle2 = 7,
    FinishMoveHands = 8,
    LegMiddle3 = 9,
    SpecialLegUp = 10,
    SpecialLegMiddle = 11,
    DoorOpen1 = 12,
    DoorOpen2 = 13,
    FinishMoveUp1 = 14,
    FinishMoveUp2 = 15,
    ToCenterPoint = 16,
    BackFlipHit = 17,
    LegDown = 18,
}

public enum direcctionForTuto
{
    tap,
    right,
    rightUp,
    tapLeft,
    left,
    leftUp,
    up
}

/// <summary>
/// None is declared last, so it holds the value 8.
/// </summary>
public enum swipes
{
    left,
    right,
    up,
    down,
    rightUp,
    leftUp,
    tapLeft,
    tapRight,
    None
}

public enum Pages
{
    Menu,
    Settings,
    Upgrades,
    ThemeSelection,
    LevlSelection,
    Store,
    levelComplete,
    levelFail,
    coinStore,
    StrengthSel,
    JacketSel,
    GloseSel,
    TatooSel
}

public enum upgradePageList
{
    jackets,
    glouses,
    strength,
    tattoos
}

/// <summary>
/// ToString on a member yields its exact name; implicit values run from 0 to 14.
/// </summary>
public enum playerprefsStrings
{
    unlockedStars,
    unlockedLevls,
    unlockedJackets,
    unlockedGlouses,
    unlockedStrength,
    unlockedTatoos,
    totalScore,
    currentSelectedJacket,
    currentSelectedTatoo,
    currentSelectedGlouse,
    currentSelectedPower,
    tutoComplete,
    normalEnemyDeadCount,
    FatEnemyDeadCount,
    BestScore,
}
