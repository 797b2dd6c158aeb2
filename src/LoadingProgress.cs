/*
 * Base for progress displays that take a value from 0 to 1.
 */
using UnityEngine;

public abstract class LoadingProgress : MonoBehaviour
{
    public abstract void SetProgress(float progress);
}
