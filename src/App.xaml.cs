/*
 * Opens the Home window at startup, passing it the first command-line argument when one exists.
 */
using ZalvaVio.View;
using System.Windows;

namespace ZalvaVio
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        void AppStartup(object sender, StartupEventArgs e)
        {
            // Only the first argument is used; any further arguments are ignored.
            if (e.Args.Length != 0)
                new Home(e.Args[0]).Show();
            else
                new Home().Show();
        }
    }
}
