/// <summary>
/// Lists a bull's animation states, numbered consecutively upward from binPose at zero.
/// </summary>
public enum BullAnimType
{
    binPose = 0,
    Eating,
    Attack,
    Walk,
    HitFront,
    Death,
    HitBack,
    Run,
    RunAttack,
    FightIdle,
    HitRight,
    HitLeft,
    LoopIdle,
    WalkBack,
    AttackLeg,
    LieDown,
    Rest,
    StandUp,
    Matticate,
}
