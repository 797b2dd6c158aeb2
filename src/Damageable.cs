/*
 * Base for hittable parts; each subclass decides how Hit passes damage on.
 */
using UnityEngine;

public abstract class Damageable : MonoBehaviour
{
    #region Abstract Methodes

    public abstract void Hit(int damage);

    #endregion
}
