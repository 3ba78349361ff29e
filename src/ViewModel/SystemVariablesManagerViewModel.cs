namespace Eveditor.ViewModel
{
    using System;
    using System.Security.Principal;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Messaging;
    using Eveditor.Model;

    /// <summary>
    /// Represents the System Variables Manager View Model
    /// </summary>
    public class SystemVariablesManagerViewModel : VariablesManagerViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemVariablesManagerViewModel"/> class.
        /// </summary>
        public SystemVariablesManagerViewModel()
            : base(EnvironmentVariableTarget.Machine)
        {
            // Without administrator rights machine variables cannot be written, so the whole view
            // is locked.
            var isAdministrator = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            if (isAdministrator)
            {
                return;
            }

            this.IsReadOnly = true;
            // The items loaded by the base constructor are locked here; items loaded later are
            // handled in ProcessNotification.
            foreach (var item in this.ItemList.Items)
            {
                item.IsReadOnly = true;
            }

            this.ItemList.IsReadOnly = true;
            this.ItemEditor.IsReadOnly = true;
        }

        /// <summary>
        /// Gets a value indicating whether the view model is read only
        /// </summary>
        public bool IsReadOnly
        {
            get;
            private set;
        }

        /// <summary>
        /// Custom procedure to execute when message arrives
        /// </summary>
        /// <param name="message">Message</param>
        protected override void ProcessNotification(NotificationMessage<Variable> message)
        {
            base.ProcessNotification(message);

            // Only a refresh replaces the items, so other notifications leave the read-only flags
            // as they are.
            if (message.Notification != "ListRefresh")
            {
                return;
            }

            // Make sure that Variables are IsReadOnly even after a refresh for a restricted user.
            if (!this.IsReadOnly)
            {
                return;
            }

            // Newly loaded items default to editable and must be locked again.
            foreach (var item in this.ItemList.Items)
            {
                item.IsReadOnly = true;
            }
        }
    }
}
