namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// Result of a message box.
    /// </summary>
    public enum MessageBoxReturnType : int
    {
        /// <summary>
        /// No result.
        /// </summary>
        None = 0,

        /// <summary>
        /// Cancel was selected.
        /// </summary>
        Cancel = 1,

        /// <summary>
        /// No was selected.
        /// </summary>
        No = 2,

        /// <summary>
        /// Ok was selected.
        /// </summary>
        Ok = 3,

        /// <summary>
        /// Yes was selected.
        /// </summary>
        Yes = 4,
    }
}
