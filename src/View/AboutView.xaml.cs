/*
 * Shows the about screen and sends each hyperlink the user clicks to a navigation service.
 */
namespace Eveditor.View
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Navigation;

    using Eveditor.Services;

    /// <summary>
    /// Interaction logic for AboutView.xaml
    /// </summary>
    public partial class AboutView : UserControl
    {
        #region Constructors

        private readonly HyperlinkNavigationService navigator = new HyperlinkNavigationService();

        public AboutView()
        {
            this.InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The hyperlink's target is handed to the shared navigator instead of being left to
            // the hyperlink or its host.
            this.navigator.NavigateTo(e.Uri);
            // Marking the request handled stops it from bubbling on to other handlers, such as a
            // hosting frame.
            e.Handled = true;
        }

        #endregion
    }
}
