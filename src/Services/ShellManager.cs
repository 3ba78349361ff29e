/*
 * Sizes and shows the main window at startup, then selects its first screen from the parsed
 * startup arguments.
 */
using System.Windows;
using Eveditor.View;

namespace Eveditor.Services
{
    public class ShellManager
    {
        const int MinWidth = 1000;
        const int MinHeight = 800;
        static readonly StartupParamsParser Parser = new StartupParamsParser();
        readonly Shell window;

        public ShellManager(Shell window)
        {
            this.window = window;
        }

        public void Display(StartupEventArgs args)
        {
            // If either screen dimension is at or below the 1000x800 size, the window is
            // maximised. For example, a 1280x720 screen fails the height test. Larger screens get
            // a fixed 1000x800 window.
            if (SystemParameters.PrimaryScreenHeight <= MinHeight || SystemParameters.PrimaryScreenWidth <= MinWidth)
            {
                window.WindowState = WindowState.Maximized;
            }
            else
            {
                window.Height = MinHeight;
                window.Width = MinWidth;
            }

            var startupParams = Parser.Parse(args);

            // The start screen is chosen before Show, so the window opens already on it.
            window.SetStartScreen(startupParams.StartupScreen);
            window.Show();
        }
    }
}
