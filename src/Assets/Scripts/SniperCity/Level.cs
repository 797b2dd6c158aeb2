using System;

namespace Assets.Scripts.SniperCity
{
    /// <summary>
    /// A level's progress; a struct, so every entry of a new array exists, locked and unfinished.
    /// </summary>
    [Serializable]
    public struct Level
    {
        public bool Access;
        public LevelStatus Status;
    }
}
