using System;
using System.Linq;
using System.Windows;

namespace Eveditor.Services
{
    /// <summary>
    /// Reads the screen=NAME argument, e.g. the one ElevationService passes on a restart.
    /// </summary>
    public class StartupParamsParser : IStartupParamsParser
    {
        public StartupParams Parse(StartupEventArgs args)
        {
            var prefix = Wellknown.Screens.Screen + "=";
            var screen = args.Args.FirstOrDefault(a => a.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));

            return new StartupParams { StartupScreen = screen == null ? null : screen.Substring(prefix.Length) };
        }
    }
}
