/*
 * Switches rendering to this object's camera, which trails a bullet transform, and back again.
 * ActiveCamera needs Bullet set first; it disables the main camera and every other enabled camera,
 * remembering them. Update then keeps the camera 0.25 units behind and 0.15 units above the
 * bullet, looking just ahead of it. DeactivateCamera re-enables the remembered cameras and clears
 * Bullet.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CameraPresent : MonoBehaviour
{
    #region Fields

    private List<Camera> _otherCameras;
    private bool _present;
    private Camera _currentCamera;
    private Camera _mainCamera;

    #endregion

    #region Params

    public Transform Bullet { get; set; }

    public bool IsPresent
    {
        get { return _present; }
        private set { _present = value; }
    }

    #endregion
    /// <summary>
    /// Overrides main camera for headshot mode. 
    /// </summary>
    public void ActiveCamera()
    {
        // Repeated calls while active return early, so the remembered list is not replaced by one
        // lacking the cameras already turned off.
        if (IsPresent)
            return;

        _currentCamera = GetComponent<Camera>();
        transform.position = Bullet.position + (- Bullet.forward) * 0.25f + Bullet.up * 0.15f;
        _otherCameras = FindObjectsOfType<Camera>().Where(c => c.enabled).ToList();
        // The main camera is kept out of the list and toggled on its own through the reference
        // cached in Awake.
        _otherCameras.Remove(_mainCamera);
        _mainCamera.enabled = false;
        IsPresent = true;
        foreach (var camera in _otherCameras)
        {
            camera.enabled = false;
        }
        // A small near plane keeps the bullet, only about 0.3 units away, from being clipped.
        _currentCamera.nearClipPlane = 0.01f;
        _currentCamera.enabled = true;
    }
    /// <summary>
    /// Deactivates headshot mode, and returns main camera
    /// </summary>
    public void DeactivateCamera()
    {
        if (!IsPresent)
            return;

        IsPresent = false;
        Bullet = null;

        _mainCamera.enabled = true;
        // Re-enables the cameras that were on at entry.
        foreach (var camera in _otherCameras)
        {
            camera.enabled = true;
        }
        _currentCamera.enabled = false;
        _currentCamera = null;
        _otherCameras = null;
    }

    private void Awake()
    {
        _mainCamera = Camera.main;
    }

    private void Update()
    {
        if (IsPresent)
        {
            transform.position = Bullet.position + (- Bullet.forward) * 0.25f + Bullet.up * 0.15f;
            transform.LookAt(Bullet.position + Bullet.forward * 0.2f);
        }
    }
}
