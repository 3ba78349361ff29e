/*
 * Connects one path editor to the variable repository of a single scope, reading and writing the
 * variable named Wellknown.Variables.Path. The constructor picks the repository by scope and
 * creates the editor with the scope's read-only flag. It then binds the editor to the current
 * variable and subscribes to Refresh, so a refresh reloads the variable the same way CancelChanges
 * does. SaveChanges writes the editor's single-line value back as a new Variable in the same
 * scope.
 */
namespace Eveditor.ViewModel
{
    using System;
    
    using Autofac.Features.Indexed;
    using GalaSoft.MvvmLight;

    using Eveditor.Common;
    using Eveditor.Model;
    using Eveditor.Services;

    public class PathManagerViewModel : ViewModelBase
    {
        private readonly IPathEditor editor;
        private readonly IVariableRepository repository;
        private readonly EnvironmentScope scope;

        public IPathEditor Editor
        {
            get
            {
                return editor;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return scope.IsReadOnly;
            }
        }

        public PathManagerViewModel(EnvironmentScope scope, IIndex<EnvironmentScope, IVariableRepository> repositories, Func<bool, IPathEditor> getEditor)
        {
            this.scope = scope;
            // The scope is the key into the indexed repositories, so the container must register a
            // repository for every scope this view model is built with.
            repository = repositories[scope];
            editor = getEditor(scope.IsReadOnly);
            editor.BindTo(GetPathVariable());
            editor.Refresh += OnRefresh;
        }

        public void CancelChanges()
        {
            editor.BindTo(GetPathVariable());
        }

        public void SaveChanges()
        {
            // The saved variable is always created with isReadOnly false, whatever the loaded
            // variable had.
            var path = new Variable(scope, Wellknown.Variables.Path, editor.GetValue(), isReadOnly: false);
            repository.Set(path);
        }

        private void OnRefresh(object sender, EventArgs e)
        {
            CancelChanges();
        }

        private Variable GetPathVariable()
        {
            return repository.Get(Wellknown.Variables.Path);
        }
    }
}
