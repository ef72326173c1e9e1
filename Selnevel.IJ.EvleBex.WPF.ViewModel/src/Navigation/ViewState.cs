/*
 * Serializable named value saved for a page; it is mutable, so one object can be updated in place
 * and shared between visits after an OnBack copy.
 */
using System;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.Common.ViewModel.Activity
{
    [Serializable]
    public sealed class ViewState
    {
        internal ViewState(string name, object value)
        {
            StateName = name;
            StateValue = value;
        }

        public string StateName { get; }

        public object StateValue { get; set; }

        /// <summary>
        /// Equal by StateName only, ignoring StateValue.
        /// </summary>
        public override bool Equals(object obj)
        {
            ViewState command = obj as ViewState;
            return null != command && StateName == command.StateName;
        }

        public override int GetHashCode()
        {
            return StateName.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("{0},{1}", StateName, StateValue);
        }
    }
}
