/*
 * Shows details of a configuration file given as the first command-line argument, which is saved
 * when the application starts. The constructor splits that path into file name and folder. Once
 * the window is loaded, it sets the icon and fills the name and location boxes. It then opens the
 * file as a SQLite database on one connection, reads the host model and the application version
 * into their text boxes, and closes the connection.
 */
namespace Elsalix.Rooster.ConfigViewer
{
    using System;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using System.IO;
    using System.Data.SQLite;
    using System.Data;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Stays empty when no argument was given, which makes Window_Loaded skip the database
        /// entirely.
        /// </summary>
        private string configFile = "";
        private string configLocation = "";
        private string configFilename = "";
        private SQLiteConnection _connection;

        public MainWindow()
        {
            InitializeComponent();

            // Initialize the application title
            Title = "HAL Configuration Viewer";

            // CmdLineArgs is only set when startup received at least one argument, so it may still
            // be null here.
            if ((global::ConfigViewer.App.CmdLineArgs != null) && (global::ConfigViewer.App.CmdLineArgs.Length > 0))
            {
                // Filename is an absolute path
                configFile = global::ConfigViewer.App.CmdLineArgs[0];
                configFilename = System.IO.Path.GetFileName(configFile);
                // For "C:\cfg\a.db" the file name is "a.db" and the location is "C:\cfg".
                configLocation = System.IO.Path.GetDirectoryName(configFile);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Load the window icon
            Uri iconUri = new Uri("pack://application:,,,/Resources/Halogen_File_Icon.ico", UriKind.RelativeOrAbsolute);
            this.Icon = BitmapFrame.Create(iconUri);

            // Update the contents of the textboxes: filename and location
            FilenameTextbox.Text = configFilename;
            LocationTextbox.Text = configLocation;

            if (configFile.Length > 0)
            {
                // Any exception while opening or reading is swallowed, so boxes not yet filled
                // keep their current text.
                try
                {
                    string connectionStr = getConnectionString(configFile);
                    _connection = new SQLiteConnection(connectionStr);
                    _connection.Open();

                    // Both reads need the connection opened just above; the model is read before
                    // the version.
                    ModelTextbox.Text = readHostModel(_connection);
                    AppVersionTextbox.Text = readAppVersion(_connection);

                    _connection.Close();
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Only the data source is set; every other connection option keeps the builder's default.
        /// </summary>
        private string getConnectionString(string filename)
        {
            SQLiteConnectionStringBuilder builder = new SQLiteConnectionStringBuilder();
            builder.DataSource = filename;
            string connect_str = builder.ConnectionString;

            return connect_str;
        }

        private string readHostModel(SQLiteConnection conn)
        {
            int model;

            // Finds the host device named by the Configuration row and takes the model from that
            // device's type.
            string sql = @"
                SELECT dt.Model
                FROM Device d, DeviceType dt, Configuration c
                WHERE d.DeviceID = c.HostDeviceID
                AND dt.DeviceTypeID = d.DeviceTypeID;";

            SQLiteCommand command = new SQLiteCommand(sql, conn);
            // ExecuteScalar returns only the first column of the first row, or null when nothing
            // matches.
            Object obj = command.ExecuteScalar();

            // A null result converts to 0, which falls through to "Unknown".
            model = Convert.ToInt32(obj);

            string modelNum;
            // Known model codes map to display names, for example 304 becomes "HAL1x".
            switch (model)
            {
            case 301:
                modelNum = "HAL1";
                break;
            case 302:
                modelNum = "HAL2";
                break;
            case 303:
                modelNum = "HAL3";
                break;
            case 304:
                modelNum = "HAL1x";
                break;
            case 305:
                modelNum = "HAL4";
                break;
            case 306:
                modelNum = "HAL3s";
                break;
            default:
                modelNum = "Unknown";
                break;
            }

            return modelNum;
        }

        private string readCfgVersion(SQLiteConnection conn)
        {
            int Major;
            int Minor;
            int Revision;
            int Build;

            string sql = @"
                SELECT Major, Minor, Revision, Build
                FROM Configuration;
            ";

            SQLiteCommand command = new SQLiteCommand(sql, conn);
            SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter(command);
            DataSet dataSet = new DataSet();

            dataAdapter.Fill(dataSet);
            // Only the first row is read; an empty result makes rows[0] throw.
            DataRowCollection rows = dataSet.Tables[0].Rows;

            Major = Convert.ToInt32(rows[0]["Major"]);
            Minor = Convert.ToInt32(rows[0]["Minor"]);
            Revision = Convert.ToInt32(rows[0]["Revision"]);
            Build = Convert.ToInt32(rows[0]["Build"]);

            // build a string of the form "xxx.x.xx.x"
            string cfgVersion = Major + "." + Minor + "." + Revision + "." + Build;

            return cfgVersion;
        }

        private string readAppVersion(SQLiteConnection conn)
        {
            string ver = "";

            try
            {
                string sql = @"SELECT AppVersion FROM Configuration;";
                SQLiteCommand command = new SQLiteCommand(sql, conn);

                // A null result becomes an empty string rather than an exception.
                ver = Convert.ToString(command.ExecuteScalar());
            }
            catch
            {
                ver = "0.0.0.0";
            }

            return ver;
        }
    }
}
