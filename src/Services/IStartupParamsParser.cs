/*
 * Turns WPF StartupEventArgs into a StartupParams value through a single Parse method.
 */
using System.Windows;

namespace Eveditor.Services
{
    public interface IStartupParamsParser
    {
        StartupParams Parse(StartupEventArgs args);
    }
}
