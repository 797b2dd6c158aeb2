/*
 * Store list entry that shows an item's name. When its preview button is pressed, it plays the
 * menu tap sound and passes the stored item id to StorePanel.PreviewHandler.
 */
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Behaviour.UI.Panels;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI
{
    public class Item : MonoBehaviour
    {
        public Button Preview;
        public Text Label;

        private string _id;
        private StorePanel _storePanel;
        private MenuPanelsManager _mainMenu;

        public void Initialize(ref SniperCity.Item item)
        {
            // Both lookups run once here so the click handler needs no search; each is null if no
            // such active object exists.
            _mainMenu = FindObjectOfType<MenuPanelsManager>();
            _storePanel = FindObjectOfType<StorePanel>();

            Label.text = item.Name;
            _id = item.Id;

            Preview.onClick.AddListener(PreviewHandler);
        }

        private void PreviewHandler()
        {
            _mainMenu.PlayOnClick();
            _storePanel.PreviewHandler(_id);
        }
    }
}
