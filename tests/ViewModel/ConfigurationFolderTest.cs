using System;
using System.Data.SQLite;
using System.IO;
using Elsalix.Rooster.ViewModel;

namespace Elsalix.Tests
{
    /// <summary>
    /// The ViewModel tests' ground: a folder of each test's own for its configuration file, and
    /// the designer's one configuration closed after each test.
    /// </summary>
    public abstract class ConfigurationFolderTest : IDisposable
    {
        protected readonly string _folder = Path.Combine(Path.GetTempPath(), "viewmodel-test-" + Guid.NewGuid().ToString("N"));
        protected readonly string _file;
        protected readonly Configuration_VM _configuration = VMLocator.ConfigurationStatic;

        protected ConfigurationFolderTest()
        {
            Directory.CreateDirectory(_folder);
            _file = Path.Combine(_folder, "configuration.hal");
        }

        public void Dispose()
        {
            _configuration.Close();
            SQLiteConnection.ClearAllPools();
            Directory.Delete(_folder, true);
        }
    }
}
