/*
 * Settings the View layer takes from the application (set on ViewSettings.Settings); the views
 * read no setting of their own yet.
 */
namespace Selnevel.IJ.EvleBex.WPF.App.Properties
{
    /// <summary>
    /// Viewで使用する設定情報へのアクセスを定義するインターフェース
    /// </summary>
    public interface IViewSettings
    {
    }
}
