namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Contains common parts of IDllWrappers.
    /// </summary>
    public abstract class DllWrapperBase
    {


        /// <summary>
        /// Frees allocated memory. derived class can override this.
        /// </summary>
        public virtual void Terminate()
        {
        }
    }
}
