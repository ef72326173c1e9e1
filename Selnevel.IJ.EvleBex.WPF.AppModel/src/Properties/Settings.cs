namespace Selnevel.IJ.EvleBex.WPF.AppModel.Properties
{
    /// <summary>
    /// login account type
    /// </summary>
    public enum AccountType
    {
        /// <summary>
        /// empty
        /// </summary>
        Empty,
        /// <summary>
        /// administrator
        /// </summary>
        Admin,
        /// <summary>
        /// standard user
        /// </summary>
        Standard
    }

    /// <summary>
    /// Represents the application's Settings.
    /// </summary>
    public interface IAppModelSettings
    {
        /// <summary>
        /// WindowHandle of the main window
        /// </summary>
        System.IntPtr ApplicationWindowHandle
        {
            // The main window handle is IntPtr.Zero until it is set, so readers should treat zero
            // as "no window yet".
            get; set;
        }

        /// <summary>
        /// Flag for smartguidexml acquisition destination
        /// 1:getting from Desktop
        /// 0:Not getting from Desktop
        /// </summary>
        bool IsUseDeskTopSmartGSXml
        {
            // The bool stands for the documented flag, with true meaning 1 (read from the desktop)
            // and false meaning 0.
            get; set;
        }

        /// <summary>
        /// waiting time
        /// </summary>
        uint EIRExecuteTimeout
        {
            // The timeout is unsigned, so it can never be negative. Zero is allowed by the type,
            // and nothing here rejects it.
            get; set;
        }

        /// <summary>
        /// login account
        /// </summary>
        AccountType LoginUserAccount
        {
            // LoginUserAccount defaults to AccountType.Empty, which is a state separate from Admin
            // and Standard.
            get; set;
        }

        /// <summary>
        /// timeout
        /// </summary>
        uint AppAnalyzeSendTimeout
        {
            // This timeout is also unsigned, and zero passes the type.
            get; set;
        }

        /// <summary>
        /// Windows.NET version
        /// </summary>
        string DotNetVersion
        {
            get; set;
        }

        /// <summary>
        /// language id from user selected value
        /// </summary>
        string SelectedLangId
        {
            // The language id is a string and may be null or empty until the user has made a
            // choice.
            get; set;
        }
    }
}
