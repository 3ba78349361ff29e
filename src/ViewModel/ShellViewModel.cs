/*
 * View model for the shell; it adds no members to ViewModelBase.
 */
namespace Eveditor.ViewModel
{
    using GalaSoft.MvvmLight;

    public class ShellViewModel : ViewModelBase
    {
    }
}
