/*
 * Contract for reading an AppSettings instance with Get and storing one with Set.
 */
using Eveditor.Model;

namespace Eveditor.Services
{
    public interface IAppSettingsProvider
    {
        AppSettings Get();
        void Set(AppSettings settings);
    }
}
