// Stands in for FsXaml (runtime XAML injection): the two members the hand-written XAML hosts call
// from IComponentConnector.InitializeComponent and from their named-element accessors. The XAML is
// read with WPF's own schema context and written into the existing host instance.
using System.Windows;
using System.Windows.Markup;
using System.Xaml;

namespace FsXaml
{
    public static class InjectXaml
    {
        /// <summary>
        /// Loads the XAML file into root, an already constructed host (Window, UserControl,
        /// Viewbox, Application). The file is a manifest resource of the assembly that defines the
        /// host's class, stored under its bare file name, e.g. "SettingsWindow.xaml". The XAML's
        /// root element is the host's base type and has no x:Class. Every x:Name in the file is
        /// registered in one name scope set on root, so MemberAccessor finds it by name. The bool
        /// is true at every call and changes nothing here.
        /// </summary>
        public static void @from(string file, bool flag, object root)
        {
            var assembly = root.GetType().Assembly;
            using (var stream = assembly.GetManifestResourceStream(file))
            {
                if (stream == null)
                    throw new XamlException(string.Format("No XAML resource named {0} in {1}", file, assembly.GetName().Name));
                var scope = new NameScope();
                using (var reader = new XamlXmlReader(stream, System.Windows.Markup.XamlReader.GetWpfSchemaContext()))
                using (var writer = new XamlObjectWriter(reader.SchemaContext, new XamlObjectWriterSettings
                {
                    RootObjectInstance = root,
                    ExternalNameScope = scope,
                    RegisterNamesOnExternalNamescope = true
                }))
                {
                    XamlServices.Transform(reader, writer);
                }
                if (root is DependencyObject d)
                    NameScope.SetNameScope(d, scope);
            }
        }
    }

    public static class MemberAccessor
    {
        /// <summary>
        /// The object registered under name in root's name scope (any x:Name in the injected XAML,
        /// FrameworkElements and others such as transforms and geometries), or null.
        /// </summary>
        public static T GetNamedMember<T>(FrameworkElement root, string name)
        {
            return (T)root.FindName(name);
        }
    }
}
