/*
 * Shows or hides the loading screen's beginning icon by toggling the image's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class Beginning : LoadingIcon
{
    #region Fields

    public Image Icon;

    #endregion
    /// <summary>
    /// Sets Beginning sprite.
    /// </summary>
    public override void SetActiveIcon(bool activeIcon)
    {
        Icon.gameObject.SetActive(activeIcon);
    }
}
