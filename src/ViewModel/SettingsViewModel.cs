/*
 * Exposes the application's update-check setting for editing. Settings are loaded from the shared
 * provider on construction and again on CancelChanges, and they are written back only on
 * SaveChanges. CheckForUpdate reads and writes the loaded object directly.
 */
namespace Eveditor.ViewModel
{
    using System.Runtime.CompilerServices;

    using GalaSoft.MvvmLight;

    using Eveditor.Model;
    using Eveditor.Services;

    public class SettingsViewModel : ViewModelBase
    {
        private static readonly AppSettingsProvider SettingsProvider = new AppSettingsProvider();

        private AppSettings settings;

        public SettingsViewModel()
        {
            Settings = SettingsProvider.Get();
        }

        public AppSettings Settings
        {
            get
            {
                return settings;
            }
            set
            {
                settings = value;
                // Replacing Settings notifies CheckForUpdate, the bound property derived from it,
                // so the view rereads it after CancelChanges.
                RaisePropertyChanged(() => CheckForUpdate);
            }
        }

        public bool CheckForUpdate
        {
            get
            {
                return Settings.CheckForUpdate;
            }
            set
            {
                // An unchanged value returns early, so no change notification is raised.
                if (Settings.CheckForUpdate == value)
                {
                    return;
                }

                Settings.CheckForUpdate = value;
                RaisePropertyChanged(() => CheckForUpdate);
            }
        }

        public void SaveChanges()
        {
            SettingsProvider.Set(Settings);
        }

        public void CancelChanges()
        {
            Settings = SettingsProvider.Get();
        }
    }
}
