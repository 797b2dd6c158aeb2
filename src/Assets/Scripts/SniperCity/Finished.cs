namespace Assets.Scripts.SniperCity
{
    /// <summary>
    /// Why a level ended.
    /// </summary>
    public enum Finished
    {
        EnemysDead,
        Complete,
        PlayerDie,
        OutOfAmmo
    }
}
