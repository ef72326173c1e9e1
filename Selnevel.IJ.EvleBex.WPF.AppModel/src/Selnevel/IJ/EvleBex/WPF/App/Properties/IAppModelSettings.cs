/*
 * Contract exposing three read-write app-model settings; any implementer decides where their
 * values are stored.
 */
using System;

namespace Selnevel.IJ.EvleBex.WPF.App.Properties
{
    public interface IAppModelSettings
    {
        IntPtr ApplicationWindowHandle { get; set; }
        bool IsUseDeskTopSmartGSXml { get; set; }
        UInt32 EIRExecuteTimeout { get; set; }
    }
}
