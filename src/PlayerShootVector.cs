/// <summary>
/// Aim of a player's shots, as PlayerMoveComponent works it out from the last move.
/// </summary>
public enum PlayerShootVector
{
    none,
    up,
    dowm,
    left,
    right
}
