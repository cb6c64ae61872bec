using System.IO;
using System.Xml.Serialization;
using NorlaRix.settings;
using RibbonUi;

namespace NorlaRix
{
    /// <summary>
    /// Settings kept between runs in a file under the add-in's documents folder. Every Write saves
    /// the file at once.
    /// </summary>
    internal sealed class UserSettings
    {
        private static UserSettings instance;
        private IxlarelRibbon.SettingsContainer settings;

        private UserSettings()
        {
            this.settings.Values = new SerializableDictionary<string, object>();
            if (File.Exists(GetSettingsPath()))
            {
                using (StreamReader reader = new StreamReader(GetSettingsPath()))
                {
                    this.settings.Values = (SerializableDictionary<string, object>)new XmlSerializer(typeof(SerializableDictionary<string, object>)).Deserialize(reader);
                }
            }
        }

        /// <summary>
        /// The settings are read from the file on the first call; every later call returns that
        /// same object.
        /// </summary>
        public static UserSettings Instance()
        {
            if (instance == null)
                instance = new UserSettings();
            return instance;
        }

        /// <summary>
        /// Returns null for a key that was never written.
        /// </summary>
        public object Read(string key)
        {
            object value;
            return this.settings.Values.TryGetValue(key, out value) ? value : null;
        }

        public void Write(string key, object value)
        {
            this.settings.Values[key] = value;
            Directory.CreateDirectory(IxlarelAddIn.GetGarlaDorDocumentsFolder());
            using (StreamWriter writer = new StreamWriter(GetSettingsPath()))
            {
                new XmlSerializer(typeof(SerializableDictionary<string, object>)).Serialize(writer, this.settings.Values);
            }
        }

        private static string GetSettingsPath()
        {
            return Path.Combine(IxlarelAddIn.GetGarlaDorDocumentsFolder(), "settings.xml");
        }
    }
}
