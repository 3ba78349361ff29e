using System.Collections.Generic;
using Autofac.Features.Indexed;
using GalaSoft.MvvmLight;

namespace Eveditor.ViewModel
{
    /// <summary>A locator that provides data binding specific view models.</summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// View models handed out by the indexer, kept so Cleanup can reach them on exit.
        /// </summary>
        private static readonly List<ViewModelBase> Items = new List<ViewModelBase>();
        private static IIndex<string, ViewModelBase> ViewModels;

        internal static void Initialize(IIndex<string, ViewModelBase> index)
        {
            ViewModels = index;
        }

        /// <summary>
        /// Call ViewModelLocator.Cleanup from Application.Exit to cleanup locked resources.
        /// </summary>
        public static void Cleanup()
        {
            // A model requested more than once is listed once per request and cleaned once per
            // request.
            foreach (var item in Items)
                item.Cleanup();
        }

        /// <summary>
        /// Gets the data binding specific view model for the given name.
        /// </summary>
        public ViewModelBase this[string name]
        {
            get
            {
                // Initialize must be called before the first lookup, or the index is still unset.
                var item = ViewModels[name];
                if (item != null)
                    Items.Add(item);
                return item;
            }
        }
    }
}
