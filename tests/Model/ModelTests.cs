/*
 * Exercises the Model's hardware side with no network. Each test makes a configuration database in
 * its own temp folder with ConfigManager.New, changes it through the Model, and checks both the
 * objects and the rows the Model wrote, using raw SQL through Query. The port constants choose
 * which host ports take devices. Each test closes its configuration, and Dispose clears the SQLite
 * pools so the folder can be deleted.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Elsalix.Rooster.Model;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// The hardware side of a configuration, run through the Model: configurations in database
    /// files, devices on a HAL's ports, and their controls.
    /// </summary>
    public class ModelTests : IDisposable
    {
        /// <summary>
        /// Host port indexes: port 0 takes RAD or third-party devices, port 2 and the ones after it
        /// take remotes, and port 6 takes an expansion unit.
        /// </summary>
        private const int RadPort = 0;
        private const int DrPort = 2;
        private const int ExpPort = 6;

        /// <summary>
        /// A unique folder per test class instance, deleted whole in Dispose.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "model-test-" + Guid.NewGuid().ToString("N"));
        private readonly string _file;

        public ModelTests()
        {
            Directory.CreateDirectory(_folder);
            _file = Path.Combine(_folder, "configuration.hal");
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            Directory.Delete(_folder, true);
        }

        private object Query(string sql, params object[] values)
        {
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + _file))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        command.Parameters.AddWithValue("@p" + i, values[i]);
                    }
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Counts the device's control rows through DeviceControl; COUNT(*) comes back as long.
        /// </summary>
        private long ControlsOf(Device device)
        {
            return (long)Query("SELECT COUNT(*) FROM Control c JOIN DeviceControl dc ON dc.DeviceControlID = c.DeviceControlID " +
                "WHERE dc.DeviceID = @p0", device.DeviceID);
        }

        /// <summary>
        /// Flattens four levels: each list of DeviceControls, each one's ControlLists, and the
        /// Controls in each list.
        /// </summary>
        private static Control[] AllControls(Device device)
        {
            return device.DeviceControls.Values.SelectMany(l => l).SelectMany(dc => dc.Controls.Values).SelectMany(cl => cl).ToArray();
        }

        [Fact]
        public void AConfigurationComesBackFromItsDatabaseFile()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL2);
            Device expansion = configMgr.ConfiguredHost.Ports[ExpPort].AddDevice((uint)DeviceModel.EXP3X, configMgr);
            Device remote = configMgr.ConfiguredHost.Ports[DrPort].AddDevice((uint)DeviceModel.DR4, configMgr);
            // Closing and opening again shows what the file holds; configMgr's objects stay in
            // memory for the comparisons.
            configMgr.Close();

            ConfigManager loaded = ConfigManager.Open(_file);
            HAL2 hal = Assert.IsType<HAL2>(loaded.ConfiguredHost);
            Assert.Equal(AllControls(configMgr.ConfiguredHost).Length, AllControls(hal).Length);
            Assert.Equal(expansion.DeviceID, Assert.IsType<EXP3x>(hal.Ports[ExpPort].Device).DeviceID);
            Device loadedRemote = Assert.IsType<DR4>(hal.Ports[DrPort].Device);
            Assert.Equal(AllControls(remote).Select(c => c.Name), AllControls(loadedRemote).Select(c => c.Name));
            // Three devices: the host, the expansion unit and the remote.
            Assert.Equal(3, loaded.Devices.Count);
            loaded.Close();

            // ConfigViewer's queries on the same file.
            Assert.Equal(302L, Convert.ToInt64(Query(@"
                SELECT dt.Model
                FROM Device d, DeviceType dt, Configuration c
                WHERE d.DeviceID = c.HostDeviceID
                AND dt.DeviceTypeID = d.DeviceTypeID;")));
            // The application version is stored in its string form.
            Assert.Equal(configMgr.ApplicationVersion.ToString(), Query("SELECT AppVersion FROM Configuration;"));
        }

        [Fact]
        public void DevicesAddedByModelNumberGetTheirModelsControls()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL1);
            Device expansion = configMgr.ConfiguredHost.Ports[ExpPort].AddDevice((uint)DeviceModel.EXP3X, configMgr);
            Device remote = configMgr.ConfiguredHost.Ports[DrPort].AddDevice((uint)DeviceModel.DR4, configMgr);
            Device mic = configMgr.ConfiguredHost.Ports[DrPort + 1].AddDevice((uint)DeviceModel.AM1, configMgr);
            // Model 999 matches no known type; the device becomes an SBR but is still stored with
            // model 999.
            Device unknown = configMgr.ConfiguredHost.Ports[RadPort].AddDevice(999, configMgr);

            // EXP3x: four logic-out panels of one toggle each; DR4: logic in, logic out, levels
            // and IR panels; the unknown model is a third-party device with an empty list.
            Assert.IsType<EXP3x>(expansion);
            Assert.Equal(4, expansion.DeviceControls[DeviceControl.EXP3X_LOGIC_OUT].Count);
            Assert.All(AllControls(expansion), c => Assert.Equal(ControlType.Toggle, c.ControlTypeID));
            Assert.Equal(new uint[] { DeviceControl.DR4_LOGIC_IN, DeviceControl.DR4_LOGIC_OUT, DeviceControl.DR4_LVLS, DeviceControl.DR4_IR },
                remote.DeviceControls.Keys.OrderBy(k => k).ToArray());
            Assert.IsType<AM1>(mic);
            Assert.IsType<SBR>(unknown);
            Assert.Empty(AllControls(unknown));

            // Five devices: the host and the four added.
            Assert.Equal(5L, Query("SELECT COUNT(*) FROM Device"));
            Assert.Equal((long)AllControls(expansion).Length, ControlsOf(expansion));
            Assert.Equal((long)AllControls(remote).Length, ControlsOf(remote));
            Assert.Equal(999L, Convert.ToInt64(Query("SELECT dt.Model FROM Device d JOIN DeviceType dt ON dt.DeviceTypeID = d.DeviceTypeID " +
                "WHERE d.DeviceID = @p0", unknown.DeviceID)));
            // Every control name on the expansion unit is distinct.
            Assert.Equal(AllControls(expansion).Length, AllControls(expansion).Select(c => c.Name).Distinct().Count());
            configMgr.Close();
        }

        [Fact]
        public void ControlsAreEditedAsTheHardwareWorkspaceDoes()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL2);
            // A third-party device's first device control and its first list, where controls are
            // added by hand.
            Device device = configMgr.ConfiguredHost.Ports[RadPort].AddDevice(999, configMgr);
            ControlList list = device.DeviceControls[DeviceControl.THRD_PRTY][0].Controls[0];

            Control first = list.AddControl(ControlType.Toggle);
            Control second = list.AddControl(ControlType.Level);
            Control third = list.AddControl(ControlType.Selector);
            // Default names start with the type word and a space, followed by more text.
            Assert.Equal(new[] { "Toggle", "Level", "Selector" }, list.Select(c => c.Name.Split(' ')[0]));
            // Names are unique across the configuration when case is ignored.
            Assert.Equal(configMgr.Controls.Count, configMgr.Controls.Values.Select(c => c.Name.ToLowerInvariant()).Distinct().Count());
            Assert.Equal(3L, ControlsOf(device));

            // Names and numbers stay unique.
            second.Name = "Volume";
            // "volume" differs from "Volume" only by case, so the Model renames it "volume 2".
            third.Name = "volume";
            Assert.Equal("Volume", Query("SELECT Name FROM Control WHERE ControlID = @p0", second.ControlID));
            Assert.Equal("volume 2", third.Name);
            first.Number = 7;
            // A duplicate number is refused, and the first control keeps 7.
            Assert.Throws<ElsalixFrame.Utilities.ElsalixException>(() => second.Number = 7);
            Assert.Equal(7, first.Number);

            // Move up and down, then remove.
            third.MoveUp();
            Assert.Equal(new[] { first, third, second }, list.ToArray());
            Assert.Equal(2L, Query("SELECT Sequence FROM Control WHERE ControlID = @p0", second.ControlID));
            first.MoveDown();
            Assert.Equal(new[] { third, first, second }, list.ToArray());
            // Remove takes the control out of the list and deletes its row.
            first.Remove();
            Assert.Equal(new[] { third, second }, list.ToArray());
            Assert.Equal(0L, Query("SELECT COUNT(*) FROM Control WHERE ControlID = @p0", first.ControlID));

            // A relay output in mode 1 is a selector with two selections.
            DeviceControl relay = configMgr.ConfiguredHost.DeviceControls[DeviceControl.RELAY_OUT][0];
            // Mode 1 replaces the relay's controls with one selector; the mode, the control type
            // and two selection rows are stored.
            relay.SelectedModeIndex = 1;
            Control selector = relay.Controls[0].Single();
            Assert.Equal(ControlType.Selector, selector.ControlTypeID);
            Assert.Equal(1L, Query("SELECT Mode FROM DeviceControl WHERE DeviceControlID = @p0", relay.DeviceControlId));
            Assert.Equal((long)ControlType.Selector, Query("SELECT ControlType FROM Control WHERE ControlID = @p0", selector.ControlID));
            Assert.Equal(2L, Query("SELECT COUNT(*) FROM ControlSelection WHERE ControlID = @p0", selector.ControlID));
            configMgr.Close();
        }

        [Fact]
        public void APastedDeviceGetsItsOwnControls()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL2);
            Device source = configMgr.ConfiguredHost.Ports[DrPort].AddDevice((uint)DeviceModel.DR4, configMgr);
            // CopyDevice gives a copy that PasteDevice places on another port as a new device with
            // new ids.
            Device copy = configMgr.CopyDevice(source);

            Device pasted = configMgr.ConfiguredHost.Ports[DrPort + 1].PasteDevice(copy, configMgr);
            Assert.IsType<DR4>(pasted);
            Assert.NotEqual(source.DeviceID, pasted.DeviceID);
            Control[] sourceControls = AllControls(source);
            Control[] pastedControls = AllControls(pasted);
            Assert.Equal(sourceControls.Length, pastedControls.Length);
            Assert.Empty(sourceControls.Select(c => c.ControlID).Intersect(pastedControls.Select(c => c.ControlID)));
            // Controls of the pasted device share no ids and no names with the source.
            Assert.Empty(sourceControls.Select(c => c.Name).Intersect(pastedControls.Select(c => c.Name)));
            Assert.Equal((long)pastedControls.Length, ControlsOf(pasted));
            Assert.Equal((long)sourceControls.Length, ControlsOf(source));

            // Pasting values takes the copy's device control modes.
            Device target = configMgr.ConfiguredHost.Ports[DrPort + 2].AddDevice((uint)DeviceModel.DR4, configMgr);
            // The source's first peripheral gets value 5 for key 7936, and the paste carries it to
            // the target.
            source.Peripherals[0].PeripheralParameters[7936].setValue(5);
            configMgr.PasteDeviceValues(target, configMgr.CopyDevice(source));
            Assert.Equal(5, target.Peripherals[0].PeripheralParameters[7936].IntegerValue);
            configMgr.Close();
        }

        [Fact]
        public void EditsThatBreakTheRulesAreRefusedAndLeaveTheDatabaseAsItWas()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL2);
            DevicePort port = configMgr.ConfiguredHost.Ports[RadPort];

            // A HAL is never added to a port.
            Assert.Throws<ElsalixFrame.Utilities.ElsalixException>(() => port.AddDevice((uint)DeviceModel.HAL1, configMgr));
            // The refused add leaves the port empty and only the host's row in Device.
            Assert.Null(port.Device);
            Assert.Equal(1L, Query("SELECT COUNT(*) FROM Device"));

            // A relay output holds two controls at most.
            ControlList relayList = configMgr.ConfiguredHost.DeviceControls[DeviceControl.RELAY_OUT][0].Controls[0];
            relayList.AddControl(ControlType.Toggle);
            // The count is taken after the accepted add and compared after the refused one, so
            // nothing was written.
            long controls = (long)Query("SELECT COUNT(*) FROM Control");
            Assert.Throws<ElsalixFrame.Utilities.ElsalixException>(() => relayList.AddControl(ControlType.Toggle));
            Assert.Equal(controls, Query("SELECT COUNT(*) FROM Control"));

            // Numbers run from 0 to 999; a name with characters outside the allowed set is refused.
            Control control = relayList[0];
            // An out-of-range number throws ArgumentOutOfRangeException, not ElsalixException.
            Assert.Throws<ArgumentOutOfRangeException>(() => control.Number = 1000);
            string name = control.Name;
            // The name holds the character U+266A; the stored name stays as it was.
            Assert.Throws<ElsalixFrame.Utilities.ElsalixException>(() => control.Name = "Relay \u266A");
            Assert.Equal(name, Query("SELECT Name FROM Control WHERE ControlID = @p0", control.ControlID));
            configMgr.Close();
        }
    }
}
