namespace Eveditor.ViewModel
{
    using GalaSoft.MvvmLight;

    /// <summary>
    /// This class contains properties that a View can data bind to.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MainViewModel"/> class.
        /// </summary>
        public MainViewModel()
        {
        }
    }
}
