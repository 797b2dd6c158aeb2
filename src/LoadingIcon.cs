/*
 * Base for loading icons that the loading screen turns on or off.
 */
using UnityEngine;

public abstract class LoadingIcon : MonoBehaviour
{
    public abstract void SetActiveIcon(bool activeIcon);
}
