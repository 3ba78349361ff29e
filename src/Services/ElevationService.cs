/*
 * Relaunches the application with administrator rights on request. Once started, it listens on the
 * messenger for a notification carrying the RestartElevated token. It then starts a new copy of
 * the entry executable with the runas verb and a screen argument, and shuts the current instance
 * down.
 */
using Autofac;
using GalaSoft.MvvmLight.Messaging;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;

namespace Eveditor.Services
{
    public class ElevationService : IStartable
    {
        readonly Messenger messenger;

        public ElevationService(Messenger messenger)
        {
            this.messenger = messenger;
        }

        public void Start()
        {
            messenger.Register<NotificationMessage>(this, ProcessMessage);
        }

        static void ProcessMessage(NotificationMessage message)
        {
            if (message.Notification == Wellknown.Tokens.RestartElevated)
                RestartElevated(message.Sender);
        }

        static void RestartElevated(object sender)
        {
            // The sender names the screen to reopen. A non-string or empty sender falls back to
            // the system variables screen.
            var screen = sender as string;
            if (string.IsNullOrEmpty(screen))
                screen = Wellknown.Screens.SystemVariables;

            var startInfo = new ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = Assembly.GetEntryAssembly().Location,
                Arguments = string.Format(@"{0}={1}", Wellknown.Screens.Screen, screen),
                Verb = "runas",
            };
            try
            {
                // A Win32Exception here covers the user declining the UAC prompt; the current
                // instance then keeps running.
                Process.Start(startInfo);
            }
            catch (Win32Exception)
            {
                // Cancelled
                return;
            }

            // Shutdown happens only after the new process has started.
            Application.Current.Shutdown();
        }
    }
}
