/*
 * Each test builds its own configuration file in a fresh temp folder: a HAL2 host with one device
 * on its first port and a single Level control, whose Name and Number changes drive the observers
 * under test. Dispose closes the manager and clears the SQLite connection pools before deleting
 * the folder, so that no pooled connection still holds a file in it.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Runtime.CompilerServices;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// The framework's PropertyObserver, as the ViewModel uses it on Model objects: a handler per
    /// property, chained, removed again, and the observer held only weakly by its source.
    /// </summary>
    public class PropertyObserverTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "observer-test-" + Guid.NewGuid().ToString("N"));
        private readonly ConfigManager _configMgr;
        private readonly Control _control;
        private readonly List<string> _seen = new List<string>();

        public PropertyObserverTests()
        {
            Directory.CreateDirectory(_folder);
            _configMgr = ConfigManager.New(Path.Combine(_folder, "configuration.hal"), DeviceModel.HAL2);
            Device device = _configMgr.ConfiguredHost.Ports[0].AddDevice(999, _configMgr);
            // The index chain expects the new device to have at least one THRD_PRTY group holding
            // at least one control list; otherwise the constructor throws and no test runs.
            _control = device.DeviceControls[DeviceControl.THRD_PRTY][0].Controls[0].AddControl(ControlType.Level);
        }

        public void Dispose()
        {
            _configMgr.Close();
            SQLiteConnection.ClearAllPools();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void HandlersRunForTheirOwnPropertyUntilUnregistered()
        {
            PropertyObserver<Control> observer = new PropertyObserver<Control>(_control);
            // RegisterHandler must hand back the same observer so that calls can be chained;
            // Assert.Same checks that.
            Assert.Same(observer, observer.RegisterHandler(n => n.Name, n => _seen.Add("Name " + n.Name))
                .RegisterHandler(n => n.Number, n => _seen.Add("Number " + n.Number)));

            _control.Name = "Volume";
            _control.Number = 7;
            // Entries come in the order the properties were set, one for each change, and each
            // handler sees only its own property.
            Assert.Equal(new[] { "Name Volume", "Number 7" }, _seen);

            observer.UnregisterHandler(n => n.Name);
            _control.Name = "Gain";
            _control.Number = 8;
            // After Name's handler is removed, "Gain" adds nothing while "Number 8" is still
            // recorded.
            Assert.Equal(new[] { "Name Volume", "Number 7", "Number 8" }, _seen);
            // The source holds the observer only weakly, so this keeps it reachable to the end;
            // without it a collection in mid-test could drop the observer and make the asserts
            // fail.
            GC.KeepAlive(observer);
        }

        [Fact]
        public void TheSourceDoesNotKeepAnObserverAlive()
        {
            WeakReference observer = Observe();
            // Collect, wait for finalizers, collect again, so that anything released by a
            // finalizer is gone too before IsAlive is read.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            Assert.False(observer.IsAlive);
            _control.Name = "Volume";
            // The collected observer's handler must not run, so the change leaves _seen empty.
            Assert.Empty(_seen);
        }

        /// <summary>
        /// NoInlining keeps the observer inside this method's frame, so that no local in the
        /// calling test can keep it alive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private WeakReference Observe()
        {
            return new WeakReference(new PropertyObserver<Control>(_control).RegisterHandler(n => n.Name, n => _seen.Add(n.Name)));
        }
    }
}
