/*
 * Contract for a service whose whole work is started by one parameterless Run call.
 */
namespace Eveditor.Services
{
    public interface IUpdateCheckService
    {
        void Run();
    }
}
