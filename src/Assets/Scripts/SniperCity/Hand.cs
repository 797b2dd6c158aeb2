namespace Assets.Scripts.SniperCity
{
    /// <summary>
    /// Hand that holds the controls, in the order of the settings dropdown's options.
    /// </summary>
    public enum Hand
    {
        Left,
        Right
    }
}
