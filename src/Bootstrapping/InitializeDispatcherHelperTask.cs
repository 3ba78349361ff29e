/*
 * Initializes MVVM Light's DispatcherHelper on the thread that builds the container.
 */
using Autofac;
using GalaSoft.MvvmLight.Threading;

namespace Eveditor.Bootstrapping
{
    public class InitializeDispatcherHelperTask : IStartable
    {
        public void Start()
        {
            DispatcherHelper.Initialize();
        }
    }
}
