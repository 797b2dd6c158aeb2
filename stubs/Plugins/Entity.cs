// Stand-in for the enemy AI plug-in's entity: the AI's view of a character, active until
// deactivated.
using UnityEngine;

namespace RAIN.Entities
{
    public class Entity
    {
        public bool IsActive = true;

        public void DeactivateEntity()
        {
            IsActive = false;
            Debug.Log("ai: entity deactivated");
        }
    }
}
