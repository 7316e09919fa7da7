/*
 * Start window that shows the build date, the version and a ticking clock through HomeVM, and
 * opens the Dispatcher, Agent, LookoutDT or Spy windows. Each opener except Spy's hides Home,
 * makes the new window the application's MainWindow and blocks in ShowDialog until that window
 * closes. When it is given a path to an existing file, the constructor picks a window by extension
 * and opens it at once with that path, so the constructor does not return until that window
 * closes. The path is cleared after one use, so later clicks open empty windows.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Diagnostics;
using Debug = System.Diagnostics.Debug;
using ZalvaVio.ViewModel;
using System.Reflection;
using Path = System.IO.Path;
using File = System.IO.File;
using IO = System.IO;

namespace ZalvaVio.View
{
    /// <summary>
    /// Interaction logic for Home.xaml
    /// </summary>
    public partial class Home : Window
    {
        /// <summary>
        /// Set as DataContext; setVersion and setDateTime write its version and dateTime.
        /// </summary>
        HomeVM viewModel; 
        /// <summary>
        /// Set only when the path constructor finds the file; read and then cleared by the three
        /// window openers.
        /// </summary>
        private string path = null;
        private string release = "";

        /// <summary>
        /// Reads the build time from the PE header of the calling assembly's file. The 32-bit value
        /// at offset 60 gives where the PE header starts, and the header's timestamp lies 8 bytes
        /// past that, after the 4-byte signature and the machine and section-count fields. Example:
        /// a header pointer of 128 means the timestamp is read at byte 136. Only the first 2048
        /// bytes are read into the buffer.
        /// </summary>
        private DateTime RetrieveLinkerTimestamp()
        {
            string filePath = System.Reflection.Assembly.GetCallingAssembly().Location;
            const int c_PeHeaderOffset = 60;
            const int c_LinkerTimestampOffset = 8;
            byte[] b = new byte[2048];
            System.IO.Stream s = null;

            try
            {
                s = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                s.Read(b, 0, 2048);
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }

            int i = System.BitConverter.ToInt32(b, c_PeHeaderOffset);
            // The timestamp counts seconds since the Unix epoch in UTC; it is turned into local
            // time before it is returned.
            int secondsSince1970 = System.BitConverter.ToInt32(b, i + c_LinkerTimestampOffset);
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            dt = dt.AddSeconds(secondsSince1970);
            dt = dt.ToLocalTime();
            return dt;
        }
        public Home()
        {
            InitializeComponent();
            // The "/" in this format is replaced by the current culture's date separator.
            release = RetrieveLinkerTimestamp().ToString("MM/dd/yyyy");
            viewModel = new HomeVM();
            this.DataContext = viewModel; 

            
            releaseDate.Text = release;
            setVersion(Application.ResourceAssembly.GetName().Version);
            setDateTime(DateTime.Now);
            startClock();
        
        }
        public Home(string path)
        {
            InitializeComponent();
            viewModel = new HomeVM();
            this.DataContext = viewModel;
            release = RetrieveLinkerTimestamp().ToString("MM/dd/yyyy");
            releaseDate.Text = release;
            setVersion(Application.ResourceAssembly.GetName().Version);
            setDateTime(DateTime.Now);
            startClock();

            // A missing file leaves path null and Home opens normally; an unknown extension
            // likewise opens nothing.
            if (File.Exists(path))
            {
                string extension = Path.GetExtension(path).ToUpperInvariant();
                this.path = path;
                // .DIS, .DHF and .PTB go to Dispatcher, which loads them as settings, events and
                // map; .AGT and .AHF go to Agent; .LDT and .LHF go to LookoutDT.
                switch (extension)
                {
                    case ".DIS":
                        dispatcher_Click(this, new System.Windows.RoutedEventArgs());
                        break;
                    case ".AGT":
                        agent_Click(this, new System.Windows.RoutedEventArgs());
                        break;
                    case ".LDT":
                        dt_Click(this, new System.Windows.RoutedEventArgs());
                        break;
                    case ".DHF":
                        dispatcher_Click(this, new System.Windows.RoutedEventArgs());
                        break;
                    case ".AHF":
                        agent_Click(this, new System.Windows.RoutedEventArgs());
                        break;
                    case ".LHF":
                        dt_Click(this, new System.Windows.RoutedEventArgs());
                        break;
                    case ".PTB":
                        dispatcher_Click(this, new System.Windows.RoutedEventArgs());
                        break;
                }   //End switch
            }   //End if
        }
        // sets the version of the Application (displayed in the lower right corner).
        private void setVersion(Version version)
        {
            viewModel.version = version.ToString().Substring(0, 3); 
        }
        // sets the date and time (displayed in the lower right corner).
        private void setDateTime(DateTime dateTime)
        {
            viewModel.dateTime = dateTime; 
        }
        // starts the clock that updates every second.
        private void startClock()
        {
            // DispatcherTimer ticks on the UI thread, so timeUpdate can write the bound view model
            // directly; the timer is not stored and keeps running after this method returns.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Tick += new EventHandler(timeUpdate);
            timer.Interval = new TimeSpan(0, 0, 0, 1);
            timer.Start();
        }
        // gets called every second to update the date and time variables.
        private void timeUpdate(object sender, EventArgs e)
        {
            setDateTime(DateTime.Now);
        }
        // opens Dispatcher interface
        private void dispatcher_Click(object sender, RoutedEventArgs e)
        {
            // Sets saved to true before the window opens; the Agent and LookoutDT openers set the
            // flag only after their window closes.
            General.Utilities.saved = true;
            General.Utilities.id = General.Utilities.dispID;
            Dispatcher D;
            if (path != null) 
                D = new Dispatcher(path);
            else D = new Dispatcher();
            // Home stays hidden while the modal window runs; the closing handlers of Dispatcher
            // and LookoutDT show a window again.
            Application.Current.MainWindow = D;
            this.Hide();
            D.ShowDialog();
            // Cleared so the next click opens an empty window instead of reloading the same file.
            path = null;
        }
        // opens Agent interface
        private void agent_Click(object sender, RoutedEventArgs e)
        {
            General.Utilities.id = General.Utilities.agentID;
            Agent A;
            if (path != null) 
                A = new Agent(path);
            else A = new Agent();
            Application.Current.MainWindow = A;
            this.Hide();
            A.ShowDialog();
            path = null;
            General.Utilities.saved = true;
        }
        // opens LookoutDT interface
        private void dt_Click(object sender, RoutedEventArgs e)
        {
            General.Utilities.id = General.Utilities.dtID;
            LookoutDT D;
            if (path != null) 
                D = new LookoutDT(path);
            else D = new LookoutDT();
            Application.Current.MainWindow = D;
            this.Hide();
            D.ShowDialog();
            path = null;
            General.Utilities.saved = true;
        }
        // opens Spy interface
        private void spy_Click(object sender, RoutedEventArgs e)
        {
            // Spy opens over the still-visible Home, and MainWindow is set back to Home once Spy
            // closes.
            Spy S = new Spy();
            Application.Current.MainWindow = S;
            S.ShowDialog();
            Application.Current.MainWindow = this;
        }

    }   //end class
}   //end namespace
