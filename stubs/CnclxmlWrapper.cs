/*
 * Stand-in for the cnclxml IVEC reply parser (ICnclxmlWrapper), in managed code. The path is a
 * list of element names separated by '/', starting with the root element, each optionally
 * followed by attribute conditions (e.g. ivec:param_set servicetype="device"). Prefixes are
 * resolved against the namespace declarations in scope in the reply, so an element matches by
 * namespace and local name, not by the prefix the reply happens to use. The values are the texts of
 * all matching elements (an element with children gives their text joined), as UTF-8; false means
 * the reply is not well-formed XML.
 */
namespace Selnevel.IJ.Setup.Stubs
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;
    using System.Xml.Linq;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// cnclxml の代替
    /// </summary>
    public class CnclxmlWrapper : DllWrapperBase, ICnclxmlWrapper
    {
        private static readonly Regex StepPattern = new Regex("^(?<name>[^\\s]+)(\\s+(?<attr>[^\\s=]+)=\"(?<value>[^\"]*)\")*\\s*$");

        /// <inheritdoc/>
        public bool IvecXmlParse(byte[] xml, byte[] path, out List<byte[]> values)
        {
            values = new List<byte[]>();
            XDocument document;
            try
            {
                document = XDocument.Parse(Encoding.UTF8.GetString(xml ?? new byte[0]).TrimStart('\uFEFF'));
            }
            catch (XmlException)
            {
                return false;
            }

            IEnumerable<XElement> matches = new[] { document.Root };
            var isFirst = true;
            foreach (var step in SplitPath(Encoding.UTF8.GetString(path ?? new byte[0])))
            {
                var match = StepPattern.Match(step);
                if (!match.Success)
                {
                    return true;
                }

                matches = (isFirst ? matches : matches.SelectMany(e => e.Elements())).Where(e => IsMatch(e, match)).ToList();
                isFirst = false;
            }

            values.AddRange(matches.Select(e => Encoding.UTF8.GetBytes(e.Value)));
            return true;
        }

        /// <summary>引用符の外の '/' で区切る</summary>
        private static IEnumerable<string> SplitPath(string path)
        {
            var step = new StringBuilder();
            var isQuoted = false;
            foreach (var c in path)
            {
                if (c == '/' && !isQuoted)
                {
                    yield return step.ToString().Trim();
                    step.Clear();
                    continue;
                }

                isQuoted ^= c == '"';
                step.Append(c);
            }

            yield return step.ToString().Trim();
        }

        private static bool IsMatch(XElement element, Match step)
        {
            var name = step.Groups["name"].Value;
            var colon = name.IndexOf(':');
            var ns = colon < 0 ? XNamespace.None : element.GetNamespaceOfPrefix(name.Substring(0, colon));
            if (ns == null || element.Name != ns + name.Substring(colon + 1))
            {
                return false;
            }

            var attributes = step.Groups["attr"].Captures;
            var attributeValues = step.Groups["value"].Captures;
            for (var i = 0; i < attributes.Count; i++)
            {
                if (element.Attribute(attributes[i].Value)?.Value != attributeValues[i].Value)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
