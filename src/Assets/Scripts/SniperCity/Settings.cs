using System;

namespace Assets.Scripts.SniperCity
{
    /// <summary>
    /// Player settings; the default sensitivity lies within the settings slider's 0.2 to 1.2.
    /// </summary>
    [Serializable]
    public class Settings
    {
        public float Sensitivity = 0.7f;
        public Hand Hand = Hand.Left;
    }
}
