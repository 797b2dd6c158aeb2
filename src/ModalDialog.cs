using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on an always active object, so Instance is set from the scene's start; Dialog, its child
/// panel, starts hidden.
/// </summary>
public class ModalDialog : MonoBehaviour
{
    #region Fields

    public static ModalDialog Instance;

    public GameObject Dialog;
    public Text Header;
    public Text Label;
    public Button Button1;
    public Text Button1Text;

    #endregion

    private void Awake()
    {
        Instance = this;
        Dialog.SetActive(false);
    }

    /// <summary>
    /// Shows the details; a tap on the button runs its action, then hides the dialog.
    /// </summary>
    public void ShowDialog(ModalDialogDetails details)
    {
        Header.text = details.Header;
        Label.text = details.Label;
        Button1Text.text = details.btn1Details.Title;

        // Drops the last dialog's action, so a tap runs only this one.
        Button1.onClick.RemoveAllListeners();
        Button1.onClick.AddListener(details.btn1Details.EventsAction);
        Button1.onClick.AddListener(ClosePanel);
        Dialog.SetActive(true);
    }

    private void ClosePanel()
    {
        Dialog.SetActive(false);
    }
}
