/*
 * Typed user and application settings, each read and written through the base indexer under its
 * property name. Default is one shared synchronized instance.
 */
using System;
using System.Configuration;

namespace Eveditor.Properties
{
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so it can be used from several threads. Background tasks
        /// save through it, and the tests lock on it.
        /// </summary>
        static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool Init
        {
            get { return (bool)this["Init"]; }
            set { this["Init"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool CheckForUpdate
        {
            get { return (bool)this["CheckForUpdate"]; }
            set { this["CheckForUpdate"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("user")]
        public string ActiveScreen
        {
            get { return (string)this["ActiveScreen"]; }
            set { this["ActiveScreen"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public DateTime LastCheckDate
        {
            get { return (DateTime)this["LastCheckDate"]; }
            set { this["LastCheckDate"] = value; }
        }

        /// <summary>
        /// Application-scoped, so it has only a getter. The tests still replace its value through
        /// the indexer to point update checks at a local file.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("http://updates.example/update.xml")]
        public string UpdateUrl
        {
            get { return (string)this["UpdateUrl"]; }
        }
    }
}
