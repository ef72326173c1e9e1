/*
 * Host-supplied factory that wraps an object in a logging proxy, given the logger that
 * LoggerFactory holds.
 */
namespace Selnevel.IJ.Common.Utility.ICrossModel
{
    public interface IAutoLogProxyFactory
    {
        /// <summary>
        /// メソッドのログを自動的に追加するラッパークラスのインスタンスを作成
        /// </summary>
        /// <param name="originalInstance">ラップするインスタンス</param>
        T CreateAutoLogProxy<T>(T originalInstance, ILogHandler logger) where T : class;
    }
}
