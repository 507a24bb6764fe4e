/// <summary>
/// Published when a player's death clip ends.
/// </summary>
public class PlayerDeadEventArgs
{
    public int RoleId { get; }

    public PlayerDeadEventArgs(int roleId)
    {
        RoleId = roleId;
    }
}
