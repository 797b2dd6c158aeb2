using UnityEngine.Events;

/// <summary>
/// A dialog button's title and the action that a tap on it runs.
/// </summary>
public class EventButtonDetails
{
    #region Fields

    public string Title;
    public UnityAction EventsAction;

    #endregion
}
