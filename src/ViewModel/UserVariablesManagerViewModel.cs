namespace Eveditor.ViewModel
{
    using System;
    using GalaSoft.MvvmLight;
    using Eveditor.Model;

    /// <summary>
    /// Represents the user variables manager view model
    /// </summary>
    public class UserVariablesManagerViewModel : VariablesManagerViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserVariablesManagerViewModel"/> class.
        /// </summary>
        public UserVariablesManagerViewModel()
            : base(EnvironmentVariableTarget.User)
        {
        }
    }
}
