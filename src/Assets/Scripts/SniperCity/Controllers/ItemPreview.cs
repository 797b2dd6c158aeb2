using System.IO;
using UnityEngine;

namespace Assets.Scripts.SniperCity.Controllers
{
    /// <summary>
    /// A rifle's id and icon, loaded from Resources as GamePanel loads it.
    /// </summary>
    public class ItemPreview
    {
        public string Id;
        public Sprite Sprite;

        public ItemPreview(string id)
        {
            Id = id;
            Sprite = Resources.Load<Sprite>(Path.Combine("GunIcon", id));
        }
    }
}
