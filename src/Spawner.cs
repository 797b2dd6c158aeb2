using UnityEngine;

/// <summary>
/// Places one enemy from the Enemy prefab at the spawner's position and rotation.
/// </summary>
public class Spawner : MonoBehaviour
{
    #region Fields

    public GameObject Enemy;

    #endregion

    public void Spawn()
    {
        Instantiate(Enemy, transform.position, transform.rotation);
    }
}
