/*
 * Finds XML child elements and attributes by local name alone, so a name matches in any namespace
 * or none; a null element gives null or an empty sequence, which lets lookups chain through
 * missing branches.
 */
namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// XMLを要素のローカル名で読むための補助 (名前空間の有無を問わない)
    /// </summary>
    internal static class XmlElementExtensions
    {
        internal static XElement Child(this XElement element, string localName)
        {
            return element?.Elements().FirstOrDefault(e => e.Name.LocalName == localName);
        }

        internal static IEnumerable<XElement> Children(this XElement element, string localName)
        {
            return element?.Elements().Where(e => e.Name.LocalName == localName) ?? Enumerable.Empty<XElement>();
        }

        /// <summary>子要素の値 (なければ属性の値、どちらもなければnull)</summary>
        internal static string Value(this XElement element, string localName)
        {
            // A child element wins over an attribute of that name even when it is empty: an empty
            // child gives an empty string, and the attribute is not read.
            return element?.Child(localName)?.Value
                ?? element?.Attributes().FirstOrDefault(a => a.Name.LocalName == localName)?.Value;
        }
    }
}
