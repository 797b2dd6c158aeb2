/*
 * Per-level data: the sniper transform supplies the player's start pose, and the spawners are run
 * when the level starts.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelSpawner
{
    #region Fields

    public Transform Sniper;
    public Spawner[] Spawners;

    #endregion

    #region Params

    public Vector3 Position
    {
        get { return Sniper.position; }
    }

    public Quaternion Rotation
    {
        get { return Sniper.rotation; }
    }

    #endregion
}
