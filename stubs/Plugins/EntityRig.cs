// Stand-in for the enemy AI plug-in's rig component, which holds a character's AI entity.
using UnityEngine;

namespace RAIN.Entities
{
    public class EntityRig : MonoBehaviour
    {
        public Entity Entity = new Entity();
    }
}
