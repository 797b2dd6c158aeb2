/*
 * Fades the overlay image to the given alpha over the duration, ignoring time scale.
 */
using UnityEngine.UI;

public class Overlay : LoadingOverlay
{
    #region Fields

    public Image FadeOverlay;

    #endregion

    public override void SetFade(float alpha, float duration)
    {
        FadeOverlay.CrossFadeAlpha(alpha, duration, true);
    }
}
