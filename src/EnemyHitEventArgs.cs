public class EnemyHitEventArgs
{
    public int UnitId { get; }

    public EnemyHitEventArgs(int unitId)
    {
        UnitId = unitId;
    }
}
