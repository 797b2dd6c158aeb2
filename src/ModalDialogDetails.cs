/// <summary>
/// What ModalDialog shows: a header, a label and its one button.
/// </summary>
public class ModalDialogDetails
{
    #region Fields

    public string Header;
    public string Label;
    public EventButtonDetails btn1Details;

    #endregion
}
