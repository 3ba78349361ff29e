/*
 * Holds the screen name taken from the startup arguments.
 */
namespace Eveditor.Services
{
    public class StartupParams
    {
        public string StartupScreen { get; set; }
    }
}
