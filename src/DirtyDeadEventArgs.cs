/// <summary>
/// Published when a dirt source dies.
/// </summary>
public class DirtyDeadEventArgs
{
}
