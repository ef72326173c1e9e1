/*
 * Names under which ViewModelBase records its own commands; route navigators compare them with the
 * last command's name.
 */
namespace Selnevel.IJ.Common.ViewModel.Command.Constants
{
    public static class FunctionIdName
    {
        public const string AutoNavigateCommand = "AutoNavigateCommand";

        public const string BackToTopCommand = "BackToTopCommand";
    }
}
