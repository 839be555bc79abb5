// Stand-in for Xceed's WPF toolkit, which no registry here serves: only the RichTextBox that the
// updater's window (006) uses, as WPF's own RichTextBox, under the toolkit's XAML namespace.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class RichTextBox : System.Windows.Controls.RichTextBox
    {
    }
}
