using UnityEngine;
using UnityEngine.UI;

public class Progress : LoadingProgress
{
    #region Fields

    public Slider Slider;

    #endregion
    /// <summary>
    /// Sets loading progress bar value.
    /// </summary>
    public override void SetProgress(float progress)
    {
        // The slider clamps the value to its own minimum and maximum.
        Slider.value = progress;
    }
}
