/*
 * Shows loading messages by writing them to a UI Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Message : LoadingText
{
    #region Fields

    public Text Text;

    #endregion

    public override void SetText(string text)
    {
        Text.text = text;
    }
}
