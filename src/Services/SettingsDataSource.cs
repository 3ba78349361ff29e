namespace Eveditor.Services
{
    using Eveditor.Model;
    using Eveditor.Properties;

    /// <summary>
    /// Represents a settings data source
    /// </summary>
    public class SettingsDataSource
    {
        /// <summary>
        /// Initializes static members of the <see cref="SettingsDataSource"/> class.
        /// </summary>
        static SettingsDataSource()
        {
            // Runs once per process before the first use of this type.
            var settings = GetSettings();
            // Init is true only on the first run after install or upgrade; afterwards the stored
            // values are used as they are.
            if (!settings.Init)
            {
                return;
            }

            // Upgrade carries the previous version's stored values over; Init must then be cleared
            // and saved, or the old values would be copied in again on every start.
            settings.Upgrade();
            settings.Init = false;
            settings.Save();
        }

        /// <summary>
        /// Creates a settings data source
        /// </summary>
        /// <returns>A new settings data source</returns>
        public static SettingsDataSource Create()
        {
            return new SettingsDataSource();
        }

        /// <summary>
        /// Get the settings
        /// </summary>
        /// <returns>The settings</returns>
        public Model.Settings Get()
        {
            // Returns a detached copy, so changes to it take effect only through Set.
            Model.Settings result = new Model.Settings();
            Properties.Settings settings = GetSettings();
            result.CheckForUpdate = settings.CheckForUpdate;
            result.ActiveScreen = settings.ActiveScreen;
            result.LastCheckDate = settings.LastCheckDate;
            return result;
        }

        /// <summary>
        /// Set settings
        /// </summary>
        /// <param name="settings">The settings</param>
        public void Set(Model.Settings settings)
        {
            var settingsInfo = GetSettings();
            settingsInfo.CheckForUpdate = settings.CheckForUpdate;
            settingsInfo.LastCheckDate = settings.LastCheckDate;
            settingsInfo.ActiveScreen = settings.ActiveScreen;
            // Every call writes to disk, even when nothing changed.
            settingsInfo.Save();
        }

        /// <summary>
        /// Get settings
        /// </summary>
        /// <returns>SettingsInfo</returns>
        private static Properties.Settings GetSettings()
        {
            return Properties.Settings.Default;
        }
    }
}
