namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// 完了画面:状態
    /// </summary>
    public enum EndScreenType
    {
        /// <summary>
        /// 空(初期値)
        /// </summary>
        Empty = 0,

        /// <summary>
        /// 通常
        /// </summary>
        Normal = 1,

        /// <summary>
        /// 大判機
        /// </summary>
        Lfp = 2,

        /// <summary>
        /// サブスクリプション
        /// </summary>
        Sub = 3,

        // Names the route navigators and use cases use for the same values.
        NormalCompleteScreenWithLFP = Lfp,
        NormalCompleteScreenWithSubScription = Sub,
        None = Empty,
        TypeViaURL = Normal,
        TypeLarge = Lfp,
        TypeRegWeb = Sub
    }
}
