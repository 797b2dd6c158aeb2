/*
 * Shows or hides the loading screen's done icon by toggling the image's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class Done : LoadingIcon
{
    #region Fields

    public Image Icon;

    #endregion
    /// <summary>
    /// Sets done sprite.
    /// </summary>
    public override void SetActiveIcon(bool activeIcon)
    {
        Icon.gameObject.SetActive(activeIcon);
    }
}
