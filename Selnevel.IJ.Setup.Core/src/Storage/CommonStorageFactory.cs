/*
 * The application layer reaches the shared store under this name. It forwards to the core
 * StorageFactory, so the core services and the application read and write one store per type.
 */
namespace Selnevel.IJ.Common.Core.Storage
{
    using Selnevel.IJ.Setup.Core.IStorages;

    /// <summary>
    /// ストレージファクトリー (Selnevel.IJ.Setup.Core.StorageFactory への転送)
    /// </summary>
    public static class StorageFactory
    {
        /// <summary>
        /// 共有オブジェクトを読み取り専用で取得する
        /// </summary>
        public static IReadOnlyStorage<T> GetSharedInstanceAsReadOnly<T>() where T : class => Selnevel.IJ.Setup.Core.StorageFactory.GetSharedInstanceAsReadOnly<T>();

        /// <summary>
        /// 共有オブジェクトを取得する
        /// </summary>
        public static IStorage<T> GetSharedInstance<T>() where T : class => Selnevel.IJ.Setup.Core.StorageFactory.GetSharedInstance<T>();

        /// <summary>
        /// ストレージを初期化する
        /// </summary>
        public static void Cleanup() => Selnevel.IJ.Setup.Core.StorageFactory.Cleanup();
    }
}
