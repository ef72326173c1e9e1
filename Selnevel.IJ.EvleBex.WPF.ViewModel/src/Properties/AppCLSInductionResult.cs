namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// APP側誘導判定結果
    /// </summary>
    public enum AppCLSInductionResult
    {
        /// <summary>
        /// 空文字
        /// </summary>
        Empty = 0,

        /// <summary>
        /// 誘導アリ(モバイルホットスポット)
        /// </summary>
        Executable = 1,

        /// <summary>
        /// 判定不能
        /// </summary>
        Indeterminant = 2,

        /// <summary>
        /// 誘導ナシ(ディレクト）
        /// </summary>
        NotExecutable = 3,

        // Names the route navigators and use cases use; the "failed" induction is the undetermined one (Wi-Fi scan refused), which the navigators send to the location-service screen.
        FIRST_INDUCTION = Executable,
        CLS_INDUCTION_SUCCEED = Executable,
        SUCCESS = Executable,
        FIRST_INDUCTION_FAILED = Indeterminant,
        CLS_INDUCTION_FAIL = Indeterminant,
        ERROR_SETUPXML = NotExecutable
    }

}
