/*
 * Sizes the camera so one world unit covers PixelsToUnits screen pixels, and it also runs in the
 * editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PixelDensityCamera : MonoBehaviour
{
    #region Fields

    private Camera _camera;

    public float PixelsToUnits = 100f;

    #endregion

    private void Awake()
    {
        _camera = GetComponent<Camera>();
        if (_camera == null)
        {
            Debug.LogError("This object must have the \"Camera\" component.");
        }

        // Orthographic size is half the view height in units, so 1080 pixels at 100 gives 5.4.
        _camera.orthographicSize = (Screen.height / PixelsToUnits) / 2;
    }
}
