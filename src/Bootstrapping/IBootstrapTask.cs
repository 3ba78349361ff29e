/*
 * Declares a unit of work that is started by one parameterless Run call.
 */
namespace Eveditor.Bootstrapping
{
	public interface IBootstrapTask
	{
		void Run();
	}
}
