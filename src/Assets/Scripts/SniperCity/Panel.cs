namespace Assets.Scripts.SniperCity
{
    /// <summary>
    /// One value for each screen panel's Type.
    /// </summary>
    public enum Panel
    {
        Menu,
        Main,
        Level,
        Settings,
        Store,
        PreClose,
        Game,
        Pause,
        Win,
        Lose,
        OutOfAmmo,
        Complete,
        SelectWeapon
    }
}
