namespace Assets.Scripts.SniperCity
{
    /// <summary>
    /// A level's result; FirstEnter means never finished.
    /// </summary>
    public enum LevelStatus
    {
        FirstEnter,
        Finished,
        Good,
        Excellent
    }
}
