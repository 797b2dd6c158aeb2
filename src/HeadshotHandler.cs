/*
 * Plays the headshot shot. It freezes time, puts this object 0.1 above the gun aimed just above
 * the target, and gives it to the present camera as the bullet. While the camera is present it
 * moves forward each frame, and within one unit of the target it ends the shot and restores time.
 */
using UnityEngine;

public class HeadshotHandler : MonoBehaviour
{
    #region Fields

    public float speed = 5f;

    public CameraPresent PresentCamera;
    public Transform GunPosition;

    private float _distance;
    private Vector3 _targetPosition;
    private Vector3 _aimPosition;

    #endregion
    /// <summary>
    /// Enables headshot mode.
    /// </summary>
    public void ShowHeadshot(Vector3 targetPosition)
    {
        Time.timeScale = 0f;
        _targetPosition = targetPosition;
        transform.position = GunPosition.position + new Vector3(0, 0.1f, 0);
        PresentCamera.Bullet = transform;
        _aimPosition = _targetPosition + new Vector3(0, 0.1f, 0);
        transform.LookAt(_aimPosition);
        PresentCamera.ActiveCamera();
    }

    private void LateUpdate()
    {
        if (PresentCamera.IsPresent)
        {
            // Time.deltaTime is zero while timeScale is zero, so the fixed step keeps the bullet
            // moving; speed 5 at a 0.02 step moves 0.1 units per frame.
            var step = speed * Time.fixedDeltaTime;
            transform.Translate(Vector3.forward * step);
        }
    }

    private void Update()
    {
        if (PresentCamera.IsPresent)
        {
            _distance = Vector3.Distance(transform.position, _targetPosition);

            // The distance is measured to the target passed in, not to the raised aim point.
            if (_distance <= 1)
            {
                BulletDestroy();
            }
        }
    }

    private void BulletDestroy()
    {
        PresentCamera.DeactivateCamera();
        transform.position = Vector3.down;
        transform.position = Vector3.zero;
        Time.timeScale = 1f;
    }
}
