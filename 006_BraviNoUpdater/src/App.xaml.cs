using System.Windows;

namespace BraviNo.Updater
{
    /// <summary>
    /// The updater's start: opens MainWindow.
    /// </summary>
    public partial class App : Application
    {
    }
}
