/*
 * Base for the label that the loading screen writes its messages to.
 */
using UnityEngine;

public abstract class LoadingText : MonoBehaviour
{
    public abstract void SetText(string text);
}
