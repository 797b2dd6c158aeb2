/*
 * Holds process-wide settings, balance, inventory and level progress in one serializable
 * singleton, stored as JSON under the PlayerPrefs key "Config". Load either overwrites the fields
 * from the saved JSON or, on first run, builds the defaults and saves them at once. Save
 * serializes the public fields back and flushes PlayerPrefs.
 */
using UnityEngine;

namespace Assets.Scripts.SniperCity
{
    [System.Serializable]
    public class Config
    {
        public Settings Settings;
        public Money Money;
        public Inventory Inventory;
        public Level[] Levels;

        private Config()
        {
            // Runs when the static instance is created, so screen dimming is disabled from the
            // first Config access.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        private static readonly Config _instance = new Config();

        public static Config GetInstance()
        {
            return _instance;
        }

        public void Load()
        {
            string json = PlayerPrefs.GetString("Config");

            if (!string.IsNullOrEmpty(json))
            {
                // Overwrites fields in place so the one shared instance, held by every GetInstance
                // caller, receives the saved data.
                JsonUtility.FromJsonOverwrite(json, this);
            }
            else
            {
                Initialize();
                Save();
            }
        }

        public void Save()
        {
            string json = ConvertToJSON();

            PlayerPrefs.SetString("Config", json);
            PlayerPrefs.Save();
        }

        private void Initialize()
        {
            Settings = new Settings();
            Money = new Money();
            Inventory = new Inventory();

            Inventory.Items = new Item[5] {
                new Item() { Name = "M24 SWS MK",           Id = "rifle1", Price = 0,     Access = true  },
                new Item() { Name = "AWM 338 L115A3",       Id = "rifle2", Price = 1000,  Access = false },
                new Item() { Name = "Remington MSR",        Id = "rifle3", Price = 3000,  Access = false },
                new Item() { Name = "Barrett M90",          Id = "rifle4", Price = 6000,  Access = false },
                new Item() { Name = "CheyTac M-200",        Id = "rifle5", Price = 10000, Access = false }
            };

            // The first rifle is free, owned and equipped by default.
            Inventory.Current = Inventory.Items[0];

            // Thirty levels by default; MainController and ControllerGame bound level indices by
            // Levels.Length.
            Levels = new Level[30];
        }

        private string ConvertToJSON()
        {
            return JsonUtility.ToJson(this);
        }
    }
}
