/*
 * Copies the two update-check fields between the AppSettings model and the record held by
 * SettingsDataSource.
 */
using Eveditor.Model;

namespace Eveditor.Services
{
    public class AppSettingsProvider : IAppSettingsProvider
    {
        public AppSettings Get()
        {
            var settings = SettingsDataSource.Create().Get();
            return new AppSettings { CheckForUpdate = settings.CheckForUpdate, LastCheckDate = settings.LastCheckDate };
        }

        public void Set(AppSettings settings)
        {
            // The stored record is read first, so its other fields keep their values when it is
            // written back.
            var source = SettingsDataSource.Create();
            var stored = source.Get();
            stored.CheckForUpdate = settings.CheckForUpdate;
            stored.LastCheckDate = settings.LastCheckDate;
            source.Set(stored);
        }
    }
}
