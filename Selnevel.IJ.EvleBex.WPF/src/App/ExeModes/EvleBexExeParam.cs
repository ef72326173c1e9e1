/*
 * Wraps the shared launch parameter type for this application. The constructor wraps an
 * already-built parameter, as the launch base class does for each incoming one. Both factories
 * parse through the base CreateInstance against the mode, parameter and value-condition
 * dictionaries, one from a name and value and the other from a single raw argument string. When
 * the base throws ArgumentNullException they return null, so callers must check for null. Any
 * other exception still propagates.
 */
using System;

using Selnevel.IJ.Common.App.Launch;
using Selnevel.IJ.EvleBex.WPF.App.Properties;

namespace Selnevel.IJ.EvleBex.WPF.App.ExeModes
{
    internal class EvleBexExeParam : ExeParam<ExeMode, ExeParamName>
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="exeParam">ExeParam。</param>
        internal EvleBexExeParam(ExeParam<ExeMode, ExeParamName> exeParam) : base(exeParam)
        {
        }

        internal static EvleBexExeParam CreateInstance(ExeParamName paramName, string paramValue)
        {
            try
            {
                return new EvleBexExeParam(
                    ExeParam<ExeMode, ExeParamName>.CreateInstance(
                        paramName,
                        paramValue,
                        AppDictionaries.ExeModeDictionary,
                        AppDictionaries.ExeParamDictionary,
                        AppDictionaries.ExeParamNameValueConditionDictionary));
            }
            catch (ArgumentNullException)
            {
                return null;
            }
        }

        internal static EvleBexExeParam CreateInstance(string arg)
        {
            try
            {
                return new EvleBexExeParam(
                    ExeParam<ExeMode, ExeParamName>.CreateInstance(
                        arg,
                        AppDictionaries.ExeModeDictionary,
                        AppDictionaries.ExeParamDictionary,
                        AppDictionaries.ExeParamNameValueConditionDictionary));
            }
            catch (ArgumentNullException)
            {
                return null;
            }
        }
    }
}
