namespace Eveditor.ViewModel
{
    using GalaSoft.MvvmLight;

    /// <summary>
    /// View model of the About screen, which shows the product facts of Wellknown.Product.
    /// </summary>
    public class AboutViewModel : ViewModelBase
    {
    }
}
