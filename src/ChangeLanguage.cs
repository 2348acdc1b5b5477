using System.Configuration;

namespace BeltaFen.Desktop
{
    /// <summary>
    /// Writes a setting to the exe's config file; the new language applies at the next start.
    /// </summary>
    internal class ChangeLanguage
    {
        internal void UpdateConfiguration(string key, string value)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings[key].Value = value;
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection(config.AppSettings.SectionInformation.Name);
        }
    }
}
