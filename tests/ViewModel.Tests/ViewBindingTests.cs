// Every {Binding X} in 010's XAML names a public property of each view model its view is shown for:
// a screen's view models come from the data templates of ViewTemplates.xaml, a popup's from 006's
// popup table and the view models whose code names that popup type, and a view placed in another
// (in its XAML or by `new` in its code-behind) shares that view's view models. Bindings under a
// list's columns or item templates are checked against the list's item type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels;
using Xunit;

namespace ViewModel.Tests
{
    public class ViewBindingTests
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        [Fact]
        public void EveryBindingNamesAPropertyOfTheViewModelsItsViewIsShownFor()
        {
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(root.FullName, "Selnevel.IJ.EvleBex.WPF.View")))
            {
                root = root.Parent;
            }

            var src = Path.Combine(root.FullName, "Selnevel.IJ.EvleBex.WPF.View", "src");
            var viewModelTypes = typeof(EvleBexViewModelBase).Assembly.GetTypes();
            var views = Directory.GetFiles(src, "*.xaml", SearchOption.AllDirectories)
                .Select(f => XDocument.Load(f).Root)
                .Where(r => r.Attribute(Xaml + "Class") != null)
                .ToDictionary(r => r.Attribute(Xaml + "Class").Value.Split('.').Last());
            var shownFor = views.Keys.ToDictionary(v => v, v => new HashSet<Type>());
            var problems = new List<string>();

            // Screens: the bindings of each data template and the views it places.
            foreach (var template in XDocument.Load(Path.Combine(src, "Themes", "ViewTemplates.xaml")).Root
                .Elements().Where(e => e.Name.LocalName == "DataTemplate"))
            {
                var viewModel = viewModelTypes.Single(t => "{x:Type vm:" + t.Name + "}" == (string)template.Attribute("DataType"));
                Check("template of " + viewModel.Name, template, new[] { viewModel }, false, problems);
                foreach (var view in template.Descendants().Select(e => e.Name.LocalName).Where(views.ContainsKey))
                {
                    shownFor[view].Add(viewModel);
                }
            }

            // Popups: the screens whose code names one of the popup types the popup view shows.
            var screens = shownFor.Values.SelectMany(s => s).Distinct().ToList();
            var mentions = Directory.GetFiles(Path.Combine(root.FullName, "Selnevel.IJ.EvleBex.WPF.ViewModel", "src"), "*.cs", SearchOption.AllDirectories)
                .SelectMany(f => PopupMentions(File.ReadAllText(f))).ToList();
            var table = File.ReadAllText(Path.Combine(root.FullName, "Selnevel.IJ.EvleBex.WPF", "src", "App", "Properties", "AppDictionaries.cs"));
            foreach (Match row in Regex.Matches(table, @"PopupType\.(\w+),\s*typeof\((\w+)\)"))
            {
                var popupType = Enum.Parse(typeof(PopupType), row.Groups[1].Value);
                var owners = mentions.Where(m => Enum.TryParse(m.Popup, out PopupType named) && named.Equals(popupType))
                    .SelectMany(m => viewModelTypes.Where(t => t.Name == m.Class));
                shownFor[row.Groups[2].Value].UnionWith(screens.Where(s => owners.Any(o => o.IsAssignableFrom(s))));
            }

            // Views inside views, until nothing more is added.
            var code = Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories).Select(File.ReadAllText).ToList();
            var inside = views.ToDictionary(v => v.Key, v => v.Value.Descendants().Select(e => e.Name.LocalName)
                .Concat(code.Where(c => Regex.IsMatch(c, @"partial class " + v.Key + @"\b"))
                    .SelectMany(c => Regex.Matches(c, @"new (\w+)\s*[({]").Cast<Match>().Select(m => m.Groups[1].Value)))
                .Where(views.ContainsKey).ToList());
            for (var grown = true; grown;)
            {
                grown = false;
                foreach (var pair in inside.SelectMany(v => v.Value.Select(w => new { Outer = v.Key, Inner = w })))
                {
                    var count = shownFor[pair.Inner].Count;
                    shownFor[pair.Inner].UnionWith(shownFor[pair.Outer]);
                    grown |= shownFor[pair.Inner].Count != count;
                }
            }

            foreach (var view in views)
            {
                if (shownFor[view.Key].Count == 0 && view.Value.DescendantsAndSelf().Attributes().Any(a => BindingPath(a.Value) != null))
                {
                    problems.Add(view.Key + " binds to a data context, but no screen or popup shows it");
                }

                Check(view.Key, view.Value, shownFor[view.Key], false, problems);
            }

            Assert.True(problems.Count == 0, string.Join(Environment.NewLine, problems));
        }

        private static void Check(string where, XElement element, ICollection<Type> contexts, bool items, List<string> problems)
        {
            foreach (var path in element.Attributes().Select(a => BindingPath(a.Value)).Where(p => p != null))
            {
                problems.AddRange(contexts.Where(t => Property(t, path) == null).Select(t => where + ": " + t.Name + " has no property " + path));
            }

            var itemsSource = BindingPath((string)element.Attribute("ItemsSource") ?? string.Empty);
            var itemTypes = itemsSource == null ? null : contexts.Select(t => Property(t, itemsSource)?.PropertyType).Where(p => p != null)
                .Select(p => p.GetInterfaces().Concat(new[] { p }).First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)).GetGenericArguments()[0])
                .Distinct().ToList();
            foreach (var child in element.Elements())
            {
                if (itemTypes != null && child.Name.LocalName.Contains("."))
                {
                    Check(where, child, itemTypes, true, problems);
                }
                else if (items || !child.Name.LocalName.EndsWith("Template"))
                {
                    Check(where, child, contexts, items, problems);
                }
            }
        }

        // The first segment of a binding's path to the data context; null for other markup, for
        // bindings to a named element or another source, and for {Binding} itself.
        private static string BindingPath(string value)
        {
            var binding = Regex.Match(value, @"^\{Binding\b(.*)\}$", RegexOptions.Singleline);
            if (!binding.Success || value.Contains("ElementName=") || value.Contains("Source="))
            {
                return null;
            }

            var arguments = binding.Groups[1].Value;
            var first = arguments.Split(',')[0].Trim();
            var path = first.Contains("=") ? Regex.Match(arguments, @"(?<![\w.])Path=([\w.]+)").Groups[1].Value : first;
            return path.Length == 0 ? null : path.Split('.')[0];
        }

        private static System.Reflection.PropertyInfo Property(Type type, string name)
        {
            return new[] { type }.Concat(type.GetInterfaces()).SelectMany(t => t.GetProperties()).FirstOrDefault(p => p.Name == name);
        }

        // Each PopupType.X (or X shown under `using static`) in the code, with the class declared
        // last before it.
        private static IEnumerable<(string Class, string Popup)> PopupMentions(string code)
        {
            var classes = Regex.Matches(code, @"\bclass\s+(\w+)\s*(:|\{|$)", RegexOptions.Multiline).Cast<Match>().ToList();
            return Regex.Matches(code, @"(?:\bPopupType\.|ShowPopupDialog\((?=\w+\)))(\w+)").Cast<Match>()
                .Select(m => (classes.LastOrDefault(c => c.Index < m.Index)?.Groups[1].Value, m.Groups[1].Value))
                .Where(m => m.Item1 != null);
        }
    }
}
