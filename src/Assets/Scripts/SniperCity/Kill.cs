namespace Assets.Scripts.SniperCity
{
    /// <summary>
    /// Where the killing shot hit an enemy.
    /// </summary>
    public enum Kill
    {
        Body,
        Head
    }
}
