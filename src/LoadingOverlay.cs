/*
 * Base for overlays that the loading screen fades to an alpha.
 */
using UnityEngine;

public abstract class LoadingOverlay : MonoBehaviour
{
    public abstract void SetFade(float alpha, float duration);
}
