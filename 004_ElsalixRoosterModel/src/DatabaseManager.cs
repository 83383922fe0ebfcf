/*
 * Keeps one configuration in a SQLite file: devices with their types, device controls, controls
 * with their parameters and selections, peripheral parameters, route table entries and expansion
 * bus channel claims. Writes go through execute, which renders the statement as literal SQL text,
 * logs it, appends it to the capture buffer while StartCapture has one open, and then runs the
 * parameterised command. Reads assemble device and control messages from several ordered queries,
 * joined in memory through dictionaries keyed by id. Entry points that use the shared connection
 * take _lock, private helpers expect it to be held, and multi-row changes run inside one
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Firmware;

using MsgDevice = Elsalix.common.messages.model.Device;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The configuration's database: one SQLite file per configuration, with the schema of
    /// Resources/ConfigurationSchema.sql. Every write runs here at once, with its values as
    /// parameters. Methods that return a string return the same statement as SQL text, values
    /// written in as literals, for the HAL's copy of the configuration.
    /// </summary>
    public partial class DatabaseManager
    {
        #region Constants
        /// <summary>
        /// Source labels passed with every log entry and every ElsalixException this class raises.
        /// </summary>
        private const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "DatabaseManager";

        /// <summary>
        /// The end of the schema script's manifest resource name.
        /// </summary>
        private const string SCHEMA_RESOURCE = ".ConfigurationSchema.sql";

        /// <summary>
        /// The key of the one Configuration row.
        /// </summary>
        private const uint CONFIGURATION_ID = 1;

        /// <summary>
        /// Inclusive bounds of the search in GetNextControlNumber; IsControlNumberUnique and
        /// UpdateControlNumber do not check them.
        /// </summary>
        private const uint MIN_CONTROL_NUMBER = 1;
        private const uint MAX_CONTROL_NUMBER = 999;

        /// <summary>
        /// Stands for the parameters' names in a statement's text.
        /// </summary>
        private static readonly Regex PARAMETER_NAME = new Regex(@"@[A-Za-z_][A-Za-z0-9_]*");

        /// <summary>
        /// The condition (with its parameters, see valueTypeParameters) that picks a control's
        /// Value parameter, the one that carries the control number in its Resource.
        /// </summary>
        private const string VALUE_TYPE_CONDITION =
            "ControlParameterTypeID IN (@levelValue, @selectorValue, @booleanValue, @commandValue)";
        #endregion

        #region Fields
        /// <summary>
        /// Held around each insert together with its lastInsertId read, so that no other thread's
        /// insert can run between them and change the id reported. C# lock is reentrant, which lets
        /// StoreDeviceCopy call CreateControl and CreateControlParameter while it already holds it.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Null after Close or after a failed open; createCommand throws on null rather than
        /// running a command.
        /// </summary>
        private SQLiteConnection _connection;
        /// <summary>
        /// Null while no capture is running; execute appends each rendered write to it only when it
        /// is not null.
        /// </summary>
        private StringBuilder _captured;
        #endregion

        #region Configuration

        /// <summary>
        /// Opens the file, creating it with the schema when it does not exist.
        /// </summary>
        internal DatabaseManager(string file)
        {
            // SQLite opens the file itself, past Mono's mapping of backslash paths.
            if (Path.DirectorySeparatorChar != '\\')
            {
                // For example, on a system whose separator is '/', "cfg\\main.db" becomes
                // "cfg/main.db"; on Windows the path is kept as given.
                file = file.Replace('\\', Path.DirectorySeparatorChar);
            }

            // FailIfMissing = false makes SQLite create an empty file when none exists, so a new
            // configuration and an existing one go through the same open path.
            SQLiteConnectionStringBuilder builder = new SQLiteConnectionStringBuilder();
            builder.DataSource = file;
            builder.Version = 3;
            builder.FailIfMissing = false;

            _connection = new SQLiteConnection(builder.ConnectionString);
            try
            {
                // The schema script runs on every open, new file or existing, so it has to succeed
                // against tables that are already there. System.Data.SQLite runs every statement
                // in a multi-statement text passed to ExecuteNonQuery.
                _connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(readSchema(), _connection))
                {
                    command.ExecuteNonQuery();
                }
            }
            catch
            {
                // The connection is disposed and cleared before the exception is rethrown, so the
                // failed object holds no open file; "throw;" keeps the original exception and its
                // stack trace.
                _connection.Dispose();
                _connection = null;
                throw;
            }

            // Logged only once the schema has run, so the message means the file is usable.
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "DatabaseManager", "Database Operation", "Opened " + file);
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        internal void Close()
        {
            // Calling Close a second time finds _connection null and does nothing, so the log line
            // appears once.
            lock (_lock)
            {
                if (_connection != null)
                {
                    _connection.Close();
                    _connection.Dispose();
                    _connection = null;
                    Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "Close", "Database Operation", "Closed");
                }
            }
        }

        /// <summary>
        /// Writes the configuration row: the HAL's device id, the configuration version and the
        /// version of the application that wrote the file. Version parts not given are written
        /// as 0.
        /// </summary>
        internal void WriteConfiguration(uint hostDeviceId, ElsalixVersion cfgVersion, ElsalixVersion appVersion)
        {
            // The key is always CONFIGURATION_ID, so every call writes the same row; readers take
            // the lowest ConfigurationID. AppVersion is stored as the version's ToString text,
            // while the configuration version goes into four integer columns.
            const string sql =
                "INSERT OR REPLACE INTO Configuration (ConfigurationID, HostDeviceID, Major, Minor, Revision, Build, AppVersion) " +
                "VALUES (@configurationId, @hostDeviceId, @major, @minor, @revision, @build, @appVersion);";

            lock (_lock)
            {
                execute(nameof(WriteConfiguration), sql,
                    param("@configurationId", CONFIGURATION_ID),
                    param("@hostDeviceId", hostDeviceId),
                    param("@major", cfgVersion.Major),
                    param("@minor", cfgVersion.Minor),
                    param("@revision", cfgVersion.Revision),
                    param("@build", cfgVersion.Build),
                    param("@appVersion", appVersion.ToString()));
            }
        }

        /// <summary>
        /// The configuration version of the configuration file at path.
        /// </summary>
        internal ElsalixVersion ReadCfgVersion(string path)
        {
            // Reads through a separate read-only connection to the given path instead of
            // _connection, so it works on any configuration file, open or not, and takes no _lock.
            const string sql = "SELECT Major, Minor, Revision, Build FROM Configuration ORDER BY ConfigurationID LIMIT 1;";

            SQLiteConnectionStringBuilder builder = new SQLiteConnectionStringBuilder();
            builder.DataSource = path;
            builder.ReadOnly = true;
            using (SQLiteConnection connection = new SQLiteConnection(builder.ConnectionString))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    reader.Read();
                    // Each column goes through Convert.ToInt32 because SQLite hands back integers
                    // as Int64.
                    return new ElsalixVersion(Convert.ToInt32(reader[0]), Convert.ToInt32(reader[1]),
                        Convert.ToInt32(reader[2]), Convert.ToInt32(reader[3]));
                }
            }
        }

        /// <summary>
        /// The configuration row's HAL device id; 0 when the file holds no configuration.
        /// </summary>
        internal uint ReadHostDeviceId()
        {
            const string sql = "SELECT HostDeviceID FROM Configuration ORDER BY ConfigurationID LIMIT 1;";

            lock (_lock)
            {
                // scalar gives null when there is no Configuration row and DBNull when
                // HostDeviceID is NULL; toUInt maps both to null, so either case returns 0.
                return toUInt(scalar(sql)) ?? 0;
            }
        }

        #endregion

        #region Devices

        /// <summary>
        /// Adds a device of the model (adding its DeviceType row when missing) on the parent's
        /// port (0 and 0 for the HAL) and sets dMsg.deviceId.
        /// </summary>
        internal void CreateDevice(ref MsgDevice dMsg)
        {
            lock (_lock)
            {
                // The transaction covers both the possible DeviceType insert and the Device
                // insert; if insertDevice throws, disposing the uncommitted transaction rolls back
                // both, though dMsg may already have been changed.
                using (SQLiteTransaction transaction = _connection.BeginTransaction())
                {
                    insertDevice(dMsg, nameof(CreateDevice));
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Stores a copied device message anew, as a paste needs it: the device (on the parent and
        /// port the message gives), its peripheral parameters, device controls, controls with
        /// their selections and parameters. Every id in the message is set to its new row's id;
        /// parameters bound to a peripheral parameter or linked to a control of the copy are
        /// bound to the new ones. Names, values and control numbers are stored as they are.
        /// </summary>
        internal void StoreDeviceCopy(ref MsgDevice dMsg)
        {
            const string insertPeripheralParameter =
                "INSERT INTO PeripheralParameter (DeviceID, Peripheral, ParameterKey, Value) " +
                "VALUES (@deviceId, @peripheral, @parameterKey, @value);";
            const string insertDeviceControl =
                "INSERT INTO DeviceControl (DeviceID, DeviceControlTypeID, Mode, Sequence) " +
                "VALUES (@deviceId, @deviceControlTypeId, @mode, @sequence);";
            const string insertSelection =
                "INSERT INTO ControlSelection (ControlID, Name, Sequence) VALUES (@controlId, @name, @sequence);";

            // Map ids from the copied message to the ids of the new rows; the last pass uses them
            // to rebind parameters that pointed at a peripheral parameter or control inside the
            // copy.
            Dictionary<uint, uint> newPeripheralParameterIds = new Dictionary<uint, uint>();
            Dictionary<uint, uint> newControlIds = new Dictionary<uint, uint>();

            lock (_lock)
            {
                using (SQLiteTransaction transaction = _connection.BeginTransaction())
                {
                    // Sets dMsg.deviceId, which every insert below uses as the owning device.
                    insertDevice(dMsg, nameof(StoreDeviceCopy));

                    foreach (MsgDevice.PeripheralParameter ppMsg in dMsg.peripheralParameters)
                    {
                        // Optional fields the message does not carry are stored as NULL.
                        execute(nameof(StoreDeviceCopy), insertPeripheralParameter,
                            param("@deviceId", dMsg.deviceId),
                            param("@peripheral", ppMsg.peripheralSpecified ? (object)ppMsg.peripheral : null),
                            param("@parameterKey", ppMsg.keySpecified ? (object)ppMsg.key : null),
                            param("@value", ppMsg.valueSpecified ? ppMsg.value : null));
                        // The old id is read as the key before the next line overwrites it; both
                        // lastInsertId calls see the same id since nothing is inserted between
                        // them.
                        newPeripheralParameterIds[ppMsg.peripheralParameterId] = lastInsertId();
                        ppMsg.peripheralParameterId = lastInsertId();
                    }

                    foreach (MsgDevice.DeviceControl dcMsg in dMsg.deviceControls)
                    {
                        execute(nameof(StoreDeviceCopy), insertDeviceControl,
                            param("@deviceId", dMsg.deviceId),
                            param("@deviceControlTypeId", dcMsg.deviceControlTypeId),
                            param("@mode", dcMsg.modeSpecified ? (object)dcMsg.mode : null),
                            param("@sequence", dcMsg.sequenceSpecified ? (object)dcMsg.sequence : null));
                        // The new id is needed as the owner of this device control's controls in
                        // the loop below.
                        dcMsg.deviceControlId = lastInsertId();

                        foreach (MsgDevice.Control cMsg in dcMsg.controls)
                        {
                            // Kept before CreateControl replaces cMsg.controlId with the new id.
                            uint oldControlId = cMsg.controlId;
                            // A foreach variable cannot be passed by ref, so the local is passed
                            // instead; the new id is then read back through cMsg.
                            MsgDevice.Control control = cMsg;
                            // execute = true makes CreateControl insert the row and set the new
                            // id; it takes _lock again on this thread, which the reentrant lock
                            // allows. The returned SQL text is not used here.
                            CreateControl(dcMsg.deviceControlId, ref control, true);
                            newControlIds[oldControlId] = cMsg.controlId;

                            // Selections are written right after their control so they are keyed
                            // to its new id.
                            foreach (MsgDevice.Control.ControlSelection csMsg in cMsg.controlSelections)
                            {
                                execute(nameof(StoreDeviceCopy), insertSelection,
                                    param("@controlId", cMsg.controlId),
                                    param("@name", csMsg.nameSpecified ? csMsg.name : null),
                                    param("@sequence", csMsg.sequenceSpecified ? (object)csMsg.sequence : null));
                                csMsg.controlSelectionId = lastInsertId();
                            }
                        }
                    }

                    // Parameters last, so that links between controls of the copy find the new ids.
                    foreach (MsgDevice.DeviceControl dcMsg in dMsg.deviceControls)
                    {
                        foreach (MsgDevice.Control cMsg in dcMsg.controls)
                        {
                            foreach (MsgDevice.ControlParameter cpMsg in cMsg.controlParameters)
                            {
                                uint newId;
                                if (cpMsg.peripheralParameterIdSpecified &&
                                    newPeripheralParameterIds.TryGetValue(cpMsg.peripheralParameterId, out newId))
                                {
                                    cpMsg.peripheralParameterId = newId;
                                }
                                if (cpMsg.controlIdSpecified && newControlIds.TryGetValue(cpMsg.controlId, out newId))
                                {
                                    cpMsg.controlId = newId;
                                }
                                // cMsg.controlId is already the new owner id here;
                                // CreateControlParameter writes the new parameter id into cpMsg.
                                CreateControlParameter(cMsg.controlId, cpMsg, true);
                            }
                        }
                    }

                    // Nothing is kept unless this commit is reached: an exception earlier disposes
                    // the transaction and rolls back every row of the copy, while the ids already
                    // written into the message stay changed.
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Renames the device.
        /// </summary>
        internal void UpdateDeviceName(uint deviceId, string name)
        {
            // A null name is stored as NULL; an unknown deviceId changes no row and raises
            // nothing.
            const string sql = "UPDATE Device SET Name = @name WHERE DeviceID = @deviceId;";

            lock (_lock)
            {
                execute(nameof(UpdateDeviceName), sql,
                    param("@name", name),
                    param("@deviceId", deviceId));
            }
        }

        /// <summary>
        /// Adds one peripheral parameter of a device and returns its id; ids of parameters added
        /// one after another are consecutive.
        /// </summary>
        internal uint CreatePeripheralParameter(uint deviceId, uint peripheral, uint key, string value)
        {
            // value may be null, which param turns into NULL.
            const string sql =
                "INSERT INTO PeripheralParameter (DeviceID, Peripheral, ParameterKey, Value) " +
                "VALUES (@deviceId, @peripheral, @parameterKey, @value);";

            lock (_lock)
            {
                execute(nameof(CreatePeripheralParameter), sql,
                    param("@deviceId", deviceId),
                    param("@peripheral", peripheral),
                    param("@parameterKey", key),
                    param("@value", value));
                // Read under the same _lock hold as the insert, so it is this insert's id.
                return lastInsertId();
            }
        }

        /// <summary>
        /// Stores a peripheral parameter's value (null: none).
        /// </summary>
        internal void UpdatePeripheralParameter(uint peripheralParameterId, string value)
        {
            const string sql = "UPDATE PeripheralParameter SET Value = @value WHERE PeripheralParameterID = @peripheralParameterId;";

            lock (_lock)
            {
                execute(nameof(UpdatePeripheralParameter), sql,
                    param("@value", value),
                    param("@peripheralParameterId", peripheralParameterId));
            }
        }

        /// <summary>
        /// Adds a device control of the device and sets dcMsg.deviceControlId.
        /// </summary>
        internal void CreateDeviceControl(uint deviceId, ref MsgDevice.DeviceControl dcMsg)
        {
            // Mode and Sequence are NULL when the message does not specify them.
            const string sql =
                "INSERT INTO DeviceControl (DeviceID, DeviceControlTypeID, Mode, Sequence) " +
                "VALUES (@deviceId, @deviceControlTypeId, @mode, @sequence);";

            lock (_lock)
            {
                execute(nameof(CreateDeviceControl), sql,
                    param("@deviceId", deviceId),
                    param("@deviceControlTypeId", dcMsg.deviceControlTypeId),
                    param("@mode", dcMsg.modeSpecified ? (object)dcMsg.mode : null),
                    param("@sequence", dcMsg.sequenceSpecified ? (object)dcMsg.sequence : null));
                // Taken under the same lock as the insert, so the id belongs to this row.
                dcMsg.deviceControlId = lastInsertId();
            }
        }

        /// <summary>
        /// Sets only the Mode column of one device control; an unknown id changes no row.
        /// </summary>
        internal void UpdateDeviceControlMode(uint deviceControlId, uint mode)
        {
            const string sql = "UPDATE DeviceControl SET Mode = @mode WHERE DeviceControlID = @deviceControlId;";

            lock (_lock)
            {
                execute(nameof(UpdateDeviceControlMode), sql,
                    param("@mode", mode),
                    param("@deviceControlId", deviceControlId));
            }
        }

        /// <summary>
        /// The device messages of every device stored, the HAL first: each with its device
        /// controls, their controls (parameters, selections) and its peripheral parameters.
        /// </summary>
        internal List<MsgDevice> ReadDevices()
        {
            // The CASE puts the device whose id equals the configuration's HostDeviceID first,
            // then orders by DeviceID. Example: host 5 and devices 1, 5, 7 come back as 5, 1, 7.
            // Without a Configuration row the subquery is NULL, the comparison never holds, and
            // order is plain DeviceID.
            const string devicesSql =
                "SELECT d.DeviceID, dt.Model, d.Name, d.ParentDeviceID, d.PortNumber " +
                "FROM Device d LEFT JOIN DeviceType dt ON dt.DeviceTypeID = d.DeviceTypeID " +
                "ORDER BY CASE WHEN d.DeviceID = (SELECT HostDeviceID FROM Configuration ORDER BY ConfigurationID LIMIT 1) " +
                "THEN 0 ELSE 1 END, d.DeviceID;";
            // Ordered by Sequence, then id; in SQLite NULL sorts before any number in ascending
            // order, so device controls without a Sequence come first.
            const string deviceControlsSql =
                "SELECT DeviceControlID, DeviceID, DeviceControlTypeID, Mode, Sequence " +
                "FROM DeviceControl ORDER BY Sequence, DeviceControlID;";
            const string peripheralParametersSql =
                "SELECT PeripheralParameterID, DeviceID, Peripheral, ParameterKey, Value " +
                "FROM PeripheralParameter ORDER BY PeripheralParameterID;";

            List<MsgDevice> devices = new List<MsgDevice>();
            // Lookups used by the following queries to attach children to the messages already
            // built.
            Dictionary<uint, MsgDevice> devicesById = new Dictionary<uint, MsgDevice>();
            Dictionary<uint, MsgDevice.DeviceControl> deviceControlsById = new Dictionary<uint, MsgDevice.DeviceControl>();

            lock (_lock)
            {
                using (SQLiteCommand command = createCommand(devicesSql))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        MsgDevice dMsg = new MsgDevice();
                        // Model comes through a LEFT JOIN, so a device whose DeviceType row is
                        // missing is still read, with model 0.
                        dMsg.deviceId = readUInt(reader, 0) ?? 0;
                        dMsg.model = readUInt(reader, 1) ?? 0;
                        // Optional fields are assigned only when the column is not NULL, so NULL
                        // columns leave them unset in the message.
                        string name = readString(reader, 2);
                        if (name != null)
                        {
                            dMsg.name = name;
                        }
                        uint? parentDeviceId = readUInt(reader, 3);
                        if (parentDeviceId != null)
                        {
                            dMsg.parentDeviceId = parentDeviceId.Value;
                        }
                        uint? portNumber = readUInt(reader, 4);
                        if (portNumber != null)
                        {
                            dMsg.portNumber = portNumber.Value;
                        }
                        devices.Add(dMsg);
                        devicesById[dMsg.deviceId] = dMsg;
                    }
                }

                using (SQLiteCommand command = createCommand(deviceControlsSql))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        MsgDevice dMsg;
                        // A device control whose DeviceID matches no device read above is skipped.
                        if (!devicesById.TryGetValue(readUInt(reader, 1) ?? 0, out dMsg))
                        {
                            continue;
                        }
                        MsgDevice.DeviceControl dcMsg = new MsgDevice.DeviceControl();
                        dcMsg.deviceControlId = readUInt(reader, 0) ?? 0;
                        dcMsg.deviceControlTypeId = readUInt(reader, 2) ?? 0;
                        uint? mode = readUInt(reader, 3);
                        if (mode != null)
                        {
                            dcMsg.mode = mode.Value;
                        }
                        uint? sequence = readUInt(reader, 4);
                        if (sequence != null)
                        {
                            dcMsg.sequence = sequence.Value;
                        }
                        dMsg.deviceControls.Add(dcMsg);
                        deviceControlsById[dcMsg.deviceControlId] = dcMsg;
                    }
                }

                // readControls(null, …) reads every control and records in owners each control
                // id's DeviceControlID, so the indexer below always finds its key; controls whose
                // device control was not read are dropped.
                Dictionary<uint, uint> owners = new Dictionary<uint, uint>();
                foreach (MsgDevice.Control cMsg in readControls(null, owners))
                {
                    MsgDevice.DeviceControl dcMsg;
                    if (deviceControlsById.TryGetValue(owners[cMsg.controlId], out dcMsg))
                    {
                        dcMsg.controls.Add(cMsg);
                    }
                }

                // Ordered by id, so each device's peripheral parameters come back in creation
                // order.
                using (SQLiteCommand command = createCommand(peripheralParametersSql))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        MsgDevice dMsg;
                        // Peripheral parameters whose DeviceID matches no device read above are
                        // skipped.
                        if (!devicesById.TryGetValue(readUInt(reader, 1) ?? 0, out dMsg))
                        {
                            continue;
                        }
                        MsgDevice.PeripheralParameter ppMsg = new MsgDevice.PeripheralParameter();
                        ppMsg.peripheralParameterId = readUInt(reader, 0) ?? 0;
                        uint? peripheral = readUInt(reader, 2);
                        if (peripheral != null)
                        {
                            ppMsg.peripheral = peripheral.Value;
                        }
                        uint? key = readUInt(reader, 3);
                        if (key != null)
                        {
                            ppMsg.key = key.Value;
                        }
                        string value = readString(reader, 4);
                        if (value != null)
                        {
                            ppMsg.value = value;
                        }
                        dMsg.peripheralParameters.Add(ppMsg);
                    }
                }
            }

            // Logged after the lock is released; the count covers every device row returned, the
            // HAL included.
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "ReadDevices", "Database Operation",
                "Read " + devices.Count + " devices");
            return devices;
        }

        /// <summary>
        /// Deletes a device with its device controls, controls and peripheral parameters. Devices
        /// on its ports are left to their own DeleteDevice.
        /// </summary>
        internal void DeleteDevice(uint deviceId)
        {
            // Statements run child to parent: the first two find their rows through Control and
            // DeviceControl, so those tables must still hold the device's rows when they run.
            // Parameters of other controls that link to these controls or peripheral parameters
            // keep those ids.
            const string controlsOfDevice =
                "SELECT ControlID FROM Control WHERE DeviceControlID IN " +
                "(SELECT DeviceControlID FROM DeviceControl WHERE DeviceID = @deviceId)";
            string[] statements = new string[]
            {
                "DELETE FROM ControlParameter WHERE ControlID IN (" + controlsOfDevice + ");",
                "DELETE FROM ControlSelection WHERE ControlID IN (" + controlsOfDevice + ");",
                "DELETE FROM Control WHERE DeviceControlID IN (SELECT DeviceControlID FROM DeviceControl WHERE DeviceID = @deviceId);",
                "DELETE FROM DeviceControl WHERE DeviceID = @deviceId;",
                "DELETE FROM PeripheralParameter WHERE DeviceID = @deviceId;",
                "DELETE FROM Device WHERE DeviceID = @deviceId;"
            };

            lock (_lock)
            {
                using (SQLiteTransaction transaction = _connection.BeginTransaction())
                {
                    foreach (string sql in statements)
                    {
                        // Each statement gets its own parameter object with the same name and
                        // value.
                        execute(nameof(DeleteDevice), sql, param("@deviceId", deviceId));
                    }
                    transaction.Commit();
                }
            }
        }

        #endregion

        #region Controls

        /// <summary>
        /// Adds the control described by cMsg to the device control and sets cMsg.controlId, and
        /// returns the insert with the new id. Without execute, the control is stored already
        /// (as a pasted device's are): only the insert for its id is returned.
        /// </summary>
        internal string CreateControl(uint deviceControlId, ref MsgDevice.Control cMsg, bool execute)
        {
            // ControlID is named in the column list so the same text can be rendered with the id
            // filled in. With execute, @controlId is bound to NULL for the insert and the id is
            // then taken from LastInsertRowId.
            const string sql =
                "INSERT INTO Control (ControlID, DeviceControlID, ControlType, GroupNumber, Name, TypeName, ReadOnly, Sequence) " +
                "VALUES (@controlId, @deviceControlId, @controlType, @groupNumber, @name, @typeName, @readOnly, @sequence);";

            SQLiteParameter controlId = param("@controlId", null);
            SQLiteParameter[] parameters = new SQLiteParameter[]
            {
                controlId,
                param("@deviceControlId", deviceControlId),
                param("@controlType", cMsg.controlTypeSpecified ? (object)cMsg.controlType : null),
                param("@groupNumber", cMsg.groupSpecified ? (object)cMsg.group : null),
                param("@name", cMsg.nameSpecified ? cMsg.name : null),
                param("@typeName", cMsg.typenameSpecified ? cMsg.typename : null),
                param("@readOnly", cMsg.readonlySpecified ? (object)cMsg.@readonly : null),
                param("@sequence", cMsg.sequenceSpecified ? (object)cMsg.sequence : null)
            };

            // The lock covers the insert and its id read only; building and rendering the
            // parameters need no connection.
            if (execute)
            {
                lock (_lock)
                {
                    // "this." is needed because the bool parameter named execute hides the method
                    // of that name.
                    this.execute(nameof(CreateControl), sql, parameters);
                    cMsg.controlId = lastInsertId();
                }
            }

            // Set after the insert so the returned text carries the real id instead of NULL.
            // Example: a new control that receives id 57 is returned as an INSERT whose values
            // start with 57. Without execute, the id already in cMsg is used.
            controlId.Value = cMsg.controlId;
            return renderSql(sql, parameters);
        }

        /// <summary>
        /// Adds the parameter to the control, sets cpMsg.controlParameterId, and returns the
        /// insert with the new id. Without execute, the parameter is stored already (as a pasted
        /// device's are): only the insert for its id is returned.
        /// </summary>
        internal string CreateControlParameter(uint controlId, MsgDevice.ControlParameter cpMsg, bool execute)
        {
            // The parameter's own id is named in the column list for the same reason as in
            // CreateControl: the returned text must carry it.
            const string sql =
                "INSERT INTO ControlParameter (ControlParameterID, ControlID, ControlParameterTypeID, Name, Value, PeripheralParameterID, " +
                "LinkedControlID, ActiveLinkID, Resource) VALUES (@controlParameterId, @controlId, @controlParameterTypeId, @name, @value, " +
                "@peripheralParameterId, @linkedControlId, @activeLinkId, @resource);";

            SQLiteParameter controlParameterId = param("@controlParameterId", null);
            SQLiteParameter[] parameters = new SQLiteParameter[]
            {
                controlParameterId,
                param("@controlId", controlId),
                param("@controlParameterTypeId", cpMsg.controlParameterTypeId),
                param("@name", cpMsg.nameSpecified ? cpMsg.name : null),
                param("@value", cpMsg.valueSpecified ? cpMsg.value : null),
                param("@peripheralParameterId", idOrNull(cpMsg.peripheralParameterIdSpecified, cpMsg.peripheralParameterId)),
                param("@linkedControlId", idOrNull(cpMsg.controlIdSpecified, cpMsg.controlId)),
                param("@activeLinkId", idOrNull(cpMsg.activeLinkIdSpecified, cpMsg.activeLinkId)),
                param("@resource", cpMsg.resourceSpecified ? cpMsg.resource : null)
            };

            if (execute)
            {
                lock (_lock)
                {
                    this.execute(nameof(CreateControlParameter), sql, parameters);
                    cpMsg.controlParameterId = lastInsertId();
                }
            }

            // The returned text always carries the real id, whether the insert ran here or
            // earlier.
            controlParameterId.Value = cpMsg.controlParameterId;
            return renderSql(sql, parameters);
        }

        /// <summary>
        /// Always inserts; the rendered SQL text from the main overload is dropped.
        /// </summary>
        internal void CreateControl(DeviceControl parentDeviceControl, ref MsgDevice.Control cMsg)
        {
            CreateControl(parentDeviceControl.DeviceControlId, ref cMsg, true);
        }

        /// <summary>
        /// Adds the parameters of a new control to cMsg.controlParameters (and the database):
        /// Enabled, Label and the Value of its control type, bound to the peripheral parameters
        /// given (0: none), a ReadOnlyInput when readId is not 0, and the parameters its type
        /// needs (ToggleType for a toggle, latching; Binary, one-of, and SelectionCount, 2, for a
        /// selector). resource is the control number, or "null". Control types without a value of their own get a level
        /// Value only when valueId is not 0. deviceControlTypeId is not used.
        /// </summary>
        internal void CreateControlParams(ref MsgDevice.Control cMsg, uint deviceControlTypeId, uint enabledId, uint labelId,
            uint valueId, uint readId, string resource)
        {
            // The number stored in the message is read as a ControlType to choose the parameters
            // below.
            ControlType controlType = (ControlType)cMsg.controlType;
            ControlParameterType? valueType = null;
            switch (controlType)
            {
                case ControlType.Level:
                case ControlType.Selector:
                case ControlType.Toggle:
                case ControlType.Command:
                    // The Value type is the control type's number cast to ControlParameterType, so
                    // each of these four ControlType members must share its number with the
                    // matching Value member of ControlParameterType.
                    valueType = (ControlParameterType)(uint)controlType;
                    break;
                default:
                    // For other types a Value parameter exists only when it is bound to a
                    // peripheral parameter; its type is then LevelValue.
                    if (valueId != 0)
                    {
                        valueType = ControlParameterType.LevelValue;
                    }
                    break;
            }

            lock (_lock)
            {
                // All parameters are inserted in one transaction, so a failure stores none of
                // them; messages added to cMsg.controlParameters before the failure stay in the
                // list.
                using (SQLiteTransaction transaction = _connection.BeginTransaction())
                {
                    // Insert order fixes id order: Enabled, Label, Value, ReadOnlyInput, then the
                    // type's extra ones. readControls returns parameters by id, so a reread gives
                    // this order back.
                    addControlParameter(cMsg, ControlParameterType.Enabled, "Enabled", enabledId, null, null);
                    addControlParameter(cMsg, ControlParameterType.Label, "Label", labelId, null, null);
                    if (valueType != null)
                    {
                        // nullText turns a null resource or the text "null" into no Resource,
                        // which leaves the control without a number.
                        addControlParameter(cMsg, valueType.Value, "Value", valueId, nullText(resource), null);
                    }
                    if (readId != 0)
                    {
                        addControlParameter(cMsg, ControlParameterType.ReadOnlyInput, "ReadOnlyInput", readId, null, null);
                    }
                    if (controlType == ControlType.Toggle)
                    {
                        // The value is the number of SwitchType.Latching written as invariant
                        // text, not its name.
                        addControlParameter(cMsg, ControlParameterType.ToggleType, "ToggleType", 0, null,
                            ((int)SwitchType.Latching).ToString(CultureInfo.InvariantCulture));
                    }
                    else if (controlType == ControlType.Selector)
                    {
                        addControlParameter(cMsg, ControlParameterType.Binary, "Binary", 0, null,
                            ((int)SelectorType.OneOf).ToString(CultureInfo.InvariantCulture));
                        // Only the count is stored; no ControlSelection rows are created here.
                        addControlParameter(cMsg, ControlParameterType.SelectionCount, "SelectionCount", 0, null, "2");
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Adds one parameter to the control (cMsg.controlParameters and the database). "null"
        /// as resource or value means none; presettable, controlType and linkable are not stored.
        /// </summary>
        internal void CreateControlParmMessage(ref MsgDevice.Control cMsg, ControlParameterType type, uint peripheralParameterId,
            string name, bool presettable, ControlType controlType, string resource, string value, bool linkable)
        {
            lock (_lock)
            {
                // Locking here lets addControlParameter's insert and its id read run as one step.
                addControlParameter(cMsg, type, name, peripheralParameterId, nullText(resource), nullText(value));
            }
        }

        /// <summary>
        /// Stores every column of the control (its type included) from cMsg.
        /// </summary>
        internal void UpdateControl(MsgDevice.Control cMsg)
        {
            // Every column is written: a field not specified in cMsg clears its stored value to
            // NULL rather than keeping it.
            const string sql =
                "UPDATE Control SET ControlType = @controlType, GroupNumber = @groupNumber, Name = @name, " +
                "TypeName = @typeName, ReadOnly = @readOnly, Sequence = @sequence WHERE ControlID = @controlId;";

            lock (_lock)
            {
                execute(nameof(UpdateControl), sql,
                    param("@controlType", cMsg.controlTypeSpecified ? (object)cMsg.controlType : null),
                    param("@groupNumber", cMsg.groupSpecified ? (object)cMsg.group : null),
                    param("@name", cMsg.nameSpecified ? cMsg.name : null),
                    param("@typeName", cMsg.typenameSpecified ? cMsg.typename : null),
                    param("@readOnly", cMsg.readonlySpecified ? (object)cMsg.@readonly : null),
                    param("@sequence", cMsg.sequenceSpecified ? (object)cMsg.sequence : null),
                    param("@controlId", cMsg.controlId));
            }
        }

        /// <summary>
        /// Renames the control and returns the update.
        /// </summary>
        internal string UpdateControlName(uint controlId, string name)
        {
            const string sql = "UPDATE Control SET Name = @name WHERE ControlID = @controlId;";

            // Built once so that the statement run and the returned text use the same values.
            SQLiteParameter[] parameters = new SQLiteParameter[]
            {
                param("@name", name),
                param("@controlId", controlId)
            };

            lock (_lock)
            {
                execute(nameof(UpdateControlName), sql, parameters);
            }
            return renderSql(sql, parameters);
        }

        /// <summary>
        /// Stores the control number in the Resource of the control's Value parameter and returns
        /// the update.
        /// </summary>
        internal string UpdateControlNumber(uint controlId, uint number)
        {
            // Updates every Value-type parameter of the control; if it has none, no row changes
            // and the text is still returned. The number is stored as text, and uniqueness is not
            // checked here.
            const string sql =
                "UPDATE ControlParameter SET Resource = @resource WHERE ControlID = @controlId AND " + VALUE_TYPE_CONDITION + ";";

            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // Example: number 12 becomes Resource '12', quoted in the returned text because it is
            // a string.
            parameters.Add(param("@resource", number.ToString(CultureInfo.InvariantCulture)));
            parameters.Add(param("@controlId", controlId));
            parameters.AddRange(valueTypeParameters());

            lock (_lock)
            {
                execute(nameof(UpdateControlNumber), sql, parameters.ToArray());
            }
            // renderSql accepts any IEnumerable, so the list is passed without ToArray.
            return renderSql(sql, parameters);
        }

        internal void UpdateControlReadOnly(MsgDevice.Control cMsg)
        {
            const string sql = "UPDATE Control SET ReadOnly = @readOnly WHERE ControlID = @controlId;";

            lock (_lock)
            {
                // A specified readonly flag is stored as 1 or 0 by param; an unspecified one as
                // NULL.
                execute(nameof(UpdateControlReadOnly), sql,
                    param("@readOnly", cMsg.readonlySpecified ? (object)cMsg.@readonly : null),
                    param("@controlId", cMsg.controlId));
            }
        }

        internal void UpdateControlSequence(MsgDevice.Control cMsg)
        {
            const string sql = "UPDATE Control SET Sequence = @sequence WHERE ControlID = @controlId;";

            lock (_lock)
            {
                // An unspecified sequence clears the stored Sequence to NULL.
                execute(nameof(UpdateControlSequence), sql,
                    param("@sequence", cMsg.sequenceSpecified ? (object)cMsg.sequence : null),
                    param("@controlId", cMsg.controlId));
            }
        }

        /// <summary>
        /// Deletes the control with its parameters and selections.
        /// </summary>
        internal void DeleteControl(uint controlId)
        {
            // Parameters and selections go before the control row. Parameters of other controls
            // that link to this control keep its id.
            string[] statements = new string[]
            {
                "DELETE FROM ControlParameter WHERE ControlID = @controlId;",
                "DELETE FROM ControlSelection WHERE ControlID = @controlId;",
                "DELETE FROM Control WHERE ControlID = @controlId;"
            };

            lock (_lock)
            {
                using (SQLiteTransaction transaction = _connection.BeginTransaction())
                {
                    foreach (string sql in statements)
                    {
                        // All three statements commit together or, if one throws, none do.
                        execute(nameof(DeleteControl), sql, param("@controlId", controlId));
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Runs the given SQL and returns the control as now stored.
        /// </summary>
        internal MsgDevice.Control SyncControl(uint controlId, string sql)
        {
            lock (_lock)
            {
                // A null or empty sql skips straight to the read. The text runs as given, with no
                // parameters, and execute is bypassed, so it is logged here but never captured.
                if (!string.IsNullOrEmpty(sql))
                {
                    Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "SyncControl", "Database Operation", sql);
                    using (SQLiteCommand command = createCommand(sql))
                    {
                        command.ExecuteNonQuery();
                    }
                }

                // The owners map is required by readControls but not used here; the result is null
                // when no control has controlId.
                List<MsgDevice.Control> controls = readControls(controlId, new Dictionary<uint, uint>());
                return controls.Count > 0 ? controls[0] : null;
            }
        }

        /// <summary>
        /// A control name no other control has (names compare without case). With isDefault the
        /// name is a type name and always gets the first free number ("Level 1", "Level 2");
        /// otherwise the name is kept when free, else numbered from 2 ("Name 2"). Controls of
        /// event device controls do not count; type names the default when name is empty.
        /// </summary>
        internal string UniquifyControlName(string name, ControlType type, bool isDefault)
        {
            // The LEFT JOIN also counts controls whose device control row is missing, since
            // dc.DeviceControlTypeID is then NULL.
            const string sql =
                "SELECT c.Name FROM Control c LEFT JOIN DeviceControl dc ON dc.DeviceControlID = c.DeviceControlID " +
                "WHERE c.Name IS NOT NULL AND (dc.DeviceControlTypeID IS NULL OR dc.DeviceControlTypeID <> @eventsType);";

            // Only a default request swaps an empty name for the type's name; a non-default empty
            // name is uniquified as "".
            if (isDefault && string.IsNullOrEmpty(name))
            {
                name = type.ToString();
            }

            HashSet<string> names;
            lock (_lock)
            {
                names = readNames(sql, StringComparer.OrdinalIgnoreCase);
            }
            // Example: with "level 1" stored and isDefault for type Level, "Level 1" matches it
            // ignoring case, so the result is "Level 2". A null name is treated as "".
            return uniqueName(name ?? "", isDefault, names);
        }

        /// <summary>
        /// As UniquifyControlName, among the controls of event device controls, where names that
        /// differ only in case are different.
        /// </summary>
        internal string UniquifyEventName(string name, bool isDefault)
        {
            // An inner join, so only controls whose device control row exists and has the events
            // type are counted.
            const string sql =
                "SELECT c.Name FROM Control c, DeviceControl dc " +
                "WHERE dc.DeviceControlID = c.DeviceControlID AND c.Name IS NOT NULL AND dc.DeviceControlTypeID = @eventsType;";

            HashSet<string> names;
            lock (_lock)
            {
                // Ordinal comparison: with "Alarm" stored, "alarm" is free and returned unchanged.
                names = readNames(sql, StringComparer.Ordinal);
            }
            return uniqueName(name ?? "", isDefault, names);
        }

        /// <summary>
        /// Whether no control has the number.
        /// </summary>
        internal bool IsControlNumberUnique(uint number)
        {
            lock (_lock)
            {
                // Reads every control number on each call; nothing is cached.
                return !readControlNumbers().Contains(number);
            }
        }

        /// <summary>
        /// The lowest control number (1 to 999) that no control has.
        /// </summary>
        internal uint GetNextControlNumber()
        {
            HashSet<uint> numbers;
            lock (_lock)
            {
                // The numbers are read under the lock; the search that follows needs no database.
                numbers = readControlNumbers();
            }
            // Example: numbers in use {1, 2, 4} give 3. Numbers above 999 already in use do not
            // affect the search.
            for (uint number = MIN_CONTROL_NUMBER; number <= MAX_CONTROL_NUMBER; number++)
            {
                if (!numbers.Contains(number))
                {
                    return number;
                }
            }
            // Reached only when all 999 numbers from 1 to 999 are taken.
            throw new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "GetNextControlNumber",
                "Every control number from " + MIN_CONTROL_NUMBER + " to " + MAX_CONTROL_NUMBER + " is in use.");
        }

        #endregion

        #region Control Parameters

        /// <summary>
        /// Stores the parameter's value, peripheral parameter, linked control and active link, and
        /// returns the update.
        /// </summary>
        internal string UpdateControlParam(MsgDevice.ControlParameter cpMsg)
        {
            // Name, type, resource and owning control are not touched. An id field that is
            // unspecified or 0 is written as NULL, which clears an existing binding.
            const string sql =
                "UPDATE ControlParameter SET Value = @value, PeripheralParameterID = @peripheralParameterId, " +
                "LinkedControlID = @linkedControlId, ActiveLinkID = @activeLinkId WHERE ControlParameterID = @controlParameterId;";

            SQLiteParameter[] parameters = new SQLiteParameter[]
            {
                param("@value", cpMsg.valueSpecified ? cpMsg.value : null),
                param("@peripheralParameterId", idOrNull(cpMsg.peripheralParameterIdSpecified, cpMsg.peripheralParameterId)),
                param("@linkedControlId", idOrNull(cpMsg.controlIdSpecified, cpMsg.controlId)),
                param("@activeLinkId", idOrNull(cpMsg.activeLinkIdSpecified, cpMsg.activeLinkId)),
                param("@controlParameterId", cpMsg.controlParameterId)
            };

            lock (_lock)
            {
                execute(nameof(UpdateControlParam), sql, parameters);
            }
            return renderSql(sql, parameters);
        }

        /// <summary>
        /// Stores the parameter's peripheral parameter only (0: none).
        /// </summary>
        internal void UpdateControlParamPeriphParam(MsgDevice.ControlParameter cpMsg)
        {
            // idOrNull turns an unspecified or 0 id into NULL, clearing the binding.
            const string sql =
                "UPDATE ControlParameter SET PeripheralParameterID = @peripheralParameterId WHERE ControlParameterID = @controlParameterId;";

            lock (_lock)
            {
                execute(nameof(UpdateControlParamPeriphParam), sql,
                    param("@peripheralParameterId", idOrNull(cpMsg.peripheralParameterIdSpecified, cpMsg.peripheralParameterId)),
                    param("@controlParameterId", cpMsg.controlParameterId));
            }
        }

        /// <summary>
        /// Moves the parameter to the control cpMsg.controlId, as a lock moves with its control.
        /// </summary>
        internal void UpdateControlParamControlID(MsgDevice.ControlParameter cpMsg)
        {
            // Both the owner and the link are set to cpMsg.controlId; when that id is unspecified
            // or 0, both are written as NULL.
            const string sql =
                "UPDATE ControlParameter SET ControlID = @linkedControlId, LinkedControlID = @linkedControlId " +
                "WHERE ControlParameterID = @controlParameterId;";

            lock (_lock)
            {
                execute(nameof(UpdateControlParamControlID), sql,
                    param("@linkedControlId", idOrNull(cpMsg.controlIdSpecified, cpMsg.controlId)),
                    param("@controlParameterId", cpMsg.controlParameterId));
            }
        }

        internal void DeleteControlParameter(uint controlParameterId)
        {
            const string sql = "DELETE FROM ControlParameter WHERE ControlParameterID = @controlParameterId;";

            lock (_lock)
            {
                // An unknown id deletes nothing and raises nothing.
                execute(nameof(DeleteControlParameter), sql, param("@controlParameterId", controlParameterId));
            }
        }

        /// <summary>
        /// Adds a selection to the control and returns its id.
        /// </summary>
        internal uint CreateControlSelection(uint controlId, string name, uint sequence)
        {
            // name may be null, stored as NULL.
            const string sql = "INSERT INTO ControlSelection (ControlID, Name, Sequence) VALUES (@controlId, @name, @sequence);";

            lock (_lock)
            {
                execute(nameof(CreateControlSelection), sql,
                    param("@controlId", controlId),
                    param("@name", name),
                    param("@sequence", sequence));
                // Read under the same lock as the insert, so it is this selection's id.
                return lastInsertId();
            }
        }

        internal void DeleteControlSelection(uint controlSelectionId)
        {
            const string sql = "DELETE FROM ControlSelection WHERE ControlSelectionID = @controlSelectionId;";

            lock (_lock)
            {
                // Removes one selection only; the control's other selections keep their Sequence
                // values.
                execute(nameof(DeleteControlSelection), sql, param("@controlSelectionId", controlSelectionId));
            }
        }

        #endregion

        #region Routing

        /// <summary>
        /// Sets entry index of the HAL's route table; a persistent entry outlives a reset.
        /// </summary>
        internal void UpdateRouteTable(uint index, uint value, bool persistant = false)
        {
            // The persistant flag is stored as 1 or 0 by param.
            const string sql = "INSERT OR REPLACE INTO RouteTable (RouteIndex, Value, Persistent) VALUES (@routeIndex, @value, @persistent);";

            lock (_lock)
            {
                execute(nameof(UpdateRouteTable), sql,
                    param("@routeIndex", index),
                    param("@value", value),
                    param("@persistent", persistant));
            }
        }

        /// <summary>
        /// Sets entry dest to value where it routes source now.
        /// </summary>
        internal void ClearRoute(uint dest, uint source, uint value)
        {
            // Changes the entry only when it currently holds source, and clears its persistence so
            // the next ResetRouteTable drops it. Example: entry 4 holds 9; ClearRoute(4, 9, 0)
            // sets it to 0, while ClearRoute(4, 8, 0) changes nothing.
            const string sql = "UPDATE RouteTable SET Value = @value, Persistent = 0 WHERE RouteIndex = @dest AND Value = @source;";

            lock (_lock)
            {
                execute(nameof(ClearRoute), sql,
                    param("@value", value),
                    param("@dest", dest),
                    param("@source", source));
            }
        }

        /// <summary>
        /// Drops the entries that are not persistent and returns how many there were.
        /// </summary>
        internal int ResetRouteTable()
        {
            // Entries whose Persistent is NULL count as not persistent and are dropped too.
            const string sql = "DELETE FROM RouteTable WHERE Persistent IS NULL OR Persistent = 0;";

            lock (_lock)
            {
                // execute passes on ExecuteNonQuery's count of deleted rows.
                return execute(nameof(ResetRouteTable), sql);
            }
        }

        /// <summary>
        /// Drops every entry.
        /// </summary>
        internal void ClearRouteTable()
        {
            const string sql = "DELETE FROM RouteTable;";

            lock (_lock)
            {
                // Removes persistent entries as well, unlike ResetRouteTable.
                execute(nameof(ClearRouteTable), sql);
            }
        }

        /// <summary>
        /// Records an expansion bus channel as used in the direction; a channel already claimed
        /// in that direction throws.
        /// </summary>
        internal void ClaimChannel(int channel, XBusManager.Direction direction)
        {
            const string sql = "INSERT INTO XBusChannel (Channel, Direction) VALUES (@channel, @direction);";

            lock (_lock)
            {
                // The direction is stored as the enum's integer value; ReleaseChannel matches on
                // the same value.
                execute(nameof(ClaimChannel), sql,
                    param("@channel", channel),
                    param("@direction", (int)direction));
            }
        }

        internal void ReleaseChannel(int channel, XBusManager.Direction direction)
        {
            const string sql = "DELETE FROM XBusChannel WHERE Channel = @channel AND Direction = @direction;";

            lock (_lock)
            {
                // Removes the claim for one direction only; a claim for the other direction on the
                // same channel stays.
                execute(nameof(ReleaseChannel), sql,
                    param("@channel", channel),
                    param("@direction", (int)direction));
            }
        }

        internal void ReleaseAllChannels()
        {
            const string sql = "DELETE FROM XBusChannel;";

            lock (_lock)
            {
                // Removes every claim, in both directions.
                execute(nameof(ReleaseAllChannels), sql);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The schema script embedded in this assembly.
        /// </summary>
        private static string readSchema()
        {
            // Looks in the assembly that defines DatabaseManager, not the calling one.
            Assembly assembly = typeof(DatabaseManager).Assembly;
            foreach (string resourceName in assembly.GetManifestResourceNames())
            {
                // The name is matched by suffix with ordinal comparison, so any prefix before it
                // is accepted and the first matching resource is used.
                if (resourceName.EndsWith(SCHEMA_RESOURCE, StringComparison.Ordinal))
                {
                    using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                    using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            // Raised when no embedded resource name ends with the suffix; the constructor then
            // disposes its connection and passes this on.
            throw new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "readSchema",
                "The schema resource (*" + SCHEMA_RESOURCE + ") is missing.");
        }

        /// <summary>
        /// A parameter of a statement; null stands for NULL.
        /// </summary>
        private static SQLiteParameter param(string name, object value)
        {
            if (value is bool)
            {
                // A bool becomes the integer 1 or 0, so it is stored and rendered as a number.
                value = (bool)value ? 1 : 0;
            }
            // ADO.NET providers take DBNull.Value, not null, as SQL NULL.
            return new SQLiteParameter(name, value ?? DBNull.Value);
        }

        /// <summary>
        /// The parameters of VALUE_TYPE_CONDITION.
        /// </summary>
        private static SQLiteParameter[] valueTypeParameters()
        {
            // New parameter objects on every call, so each command gets its own set.
            return new SQLiteParameter[]
            {
                param("@levelValue", (uint)ControlParameterType.LevelValue),
                param("@selectorValue", (uint)ControlParameterType.SelectorValue),
                param("@booleanValue", (uint)ControlParameterType.BooleanValue),
                param("@commandValue", (uint)ControlParameterType.CommandValue)
            };
        }

        /// <summary>
        /// Gathers the SQL text of every write from now on, for the HAL's copy (see EndCapture).
        /// </summary>
        internal void StartCapture()
        {
            // Replaces any buffer already open, so text captured since an earlier StartCapture
            // without EndCapture is discarded. Only writes made through execute are gathered;
            // reads and SyncControl's text are not.
            _captured = new StringBuilder();
        }

        /// <summary>
        /// The SQL text of the writes since StartCapture, which stops gathering.
        /// </summary>
        internal string EndCapture()
        {
            // Returns "" when no capture is open; after this call execute stops appending.
            string sql = _captured == null ? "" : _captured.ToString();
            _captured = null;
            return sql;
        }

        private SQLiteCommand createCommand(string sql, params SQLiteParameter[] parameters)
        {
            // After Close, every path that reaches here gets an ElsalixException instead of a
            // command on a disposed connection.
            if (_connection == null)
            {
                throw new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "createCommand",
                    "The database is closed.");
            }
            // The caller owns the command and disposes it.
            SQLiteCommand command = new SQLiteCommand(sql, _connection);
            foreach (SQLiteParameter parameter in parameters)
            {
                command.Parameters.Add(parameter);
            }
            return command;
        }

        /// <summary>
        /// Runs a write and logs it, as its SQL text, under the calling method's name.
        /// </summary>
        private int execute(string method, string sql, params SQLiteParameter[] parameters)
        {
            // Rendered and logged before running, so a statement that fails is still in the log
            // and in the capture.
            string text = renderSql(sql, parameters);
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, method, "Database Operation", text);
            // Each captured statement is followed by ";\n".
            _captured?.Append(text).Append(";\n");
            using (SQLiteCommand command = createCommand(sql, parameters))
            {
                // The count of rows changed is what ResetRouteTable returns.
                int rows = command.ExecuteNonQuery();
                command.Parameters.Clear();
                return rows;
            }
        }

        /// <summary>
        /// The first column of the first row, or null.
        /// </summary>
        private object scalar(string sql, params SQLiteParameter[] parameters)
        {
            using (SQLiteCommand command = createCommand(sql, parameters))
            {
                // ExecuteScalar gives null when there is no row and DBNull when the value is NULL;
                // callers handle both through toUInt.
                object result = command.ExecuteScalar();
                command.Parameters.Clear();
                return result;
            }
        }

        /// <summary>
        /// The id of the row the last insert added.
        /// </summary>
        private uint lastInsertId()
        {
            // Reports the connection's most recent insert from whichever method made it, so
            // callers read it under the same _lock hold as their own insert.
            return (uint)_connection.LastInsertRowId;
        }

        /// <summary>
        /// The statement as SQL text: each parameter's name replaced by its value as a literal
        /// (NULL; numbers in invariant culture; text quoted, quotes doubled).
        /// </summary>
        private static string renderSql(string sql, IEnumerable<SQLiteParameter> parameters)
        {
            // Case-insensitive, so "@ControlId" in the text finds a parameter named "@controlId";
            // if two parameters share a name, the later one wins.
            Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (SQLiteParameter parameter in parameters)
            {
                values[parameter.ParameterName] = parameter.Value;
            }

            // Example: "WHERE ControlID = @controlId" with 5 becomes "WHERE ControlID = 5"; a text
            // value it's becomes 'it''s'.
            return PARAMETER_NAME.Replace(sql, match =>
            {
                object value;
                if (!values.TryGetValue(match.Value, out value))
                {
                    return match.Value;
                }
                if (value == null || value is DBNull)
                {
                    return "NULL";
                }
                if (value is string)
                {
                    return "'" + ((string)value).Replace("'", "''") + "'";
                }
                // Tested before the integer types, so a bool that was not turned into 1 or 0 by
                // param still renders as 1 or 0.
                if (value is bool)
                {
                    return (bool)value ? "1" : "0";
                }
                if (value is double)
                {
                    // "R" writes a string that parses back to the same double, with '.' as
                    // separator in every culture.
                    return ((double)value).ToString("R", CultureInfo.InvariantCulture);
                }
                if (value is float)
                {
                    return ((float)value).ToString("R", CultureInfo.InvariantCulture);
                }
                if (value is sbyte || value is byte || value is short || value is ushort || value is int ||
                    value is uint || value is long || value is ulong || value is decimal)
                {
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                }
                // Any other type is written as quoted invariant text.
                return "'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
            });
        }

        private static uint? toUInt(object value)
        {
            if (value == null || value is DBNull)
            {
                return null;
            }
            // Goes through Int64 because SQLite returns integers as Int64; numeric text such as
            // "42" is parsed with invariant culture.
            return (uint)Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        private static uint? readUInt(SQLiteDataReader reader, int column)
        {
            // The DBNull check comes first, so a NULL column gives null rather than a conversion
            // error.
            return reader.IsDBNull(column) ? (uint?)null : toUInt(reader.GetValue(column));
        }

        private static string readString(SQLiteDataReader reader, int column)
        {
            // Non-text columns are converted to invariant text; NULL gives null.
            return reader.IsDBNull(column) ? null : Convert.ToString(reader.GetValue(column), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The text, or null for null and "null".
        /// </summary>
        private static string nullText(string text)
        {
            // The match is exact and case-sensitive: "NULL" or "Null" is kept as text.
            return text == null || text == "null" ? null : text;
        }

        /// <summary>
        /// An id column's value: NULL when not given or 0.
        /// </summary>
        private static object idOrNull(bool specified, uint id)
        {
            // Example: specified with id 0 gives NULL, so 0 can never be stored as a reference.
            return specified && id != 0 ? (object)id : null;
        }

        /// <summary>
        /// Inserts the device (and its DeviceType row when missing) and sets dMsg.deviceId.
        /// Called under _lock.
        /// </summary>
        private void insertDevice(MsgDevice dMsg, string method)
        {
            const string findType = "SELECT DeviceTypeID FROM DeviceType WHERE Model = @model ORDER BY DeviceTypeID LIMIT 1;";
            const string insertType = "INSERT INTO DeviceType (Model, Name) VALUES (@model, @name);";
            const string insertDevice =
                "INSERT INTO Device (DeviceTypeID, ParentDeviceID, PortNumber, Name) " +
                "VALUES (@deviceTypeId, @parentDeviceId, @portNumber, @name);";

            // Reuses the lowest DeviceType row with this model; only a model not seen before adds
            // a row.
            uint? deviceTypeId = toUInt(scalar(findType, param("@model", dMsg.model)));
            if (deviceTypeId == null)
            {
                // A new type's name is the model number as invariant text, e.g. model 1203 gets
                // the name "1203".
                execute(method, insertType,
                    param("@model", dMsg.model),
                    param("@name", dMsg.model.ToString(CultureInfo.InvariantCulture)));
                deviceTypeId = lastInsertId();
            }

            // Parent and port that the message does not specify are stored as NULL.
            execute(method, insertDevice,
                param("@deviceTypeId", deviceTypeId.Value),
                param("@parentDeviceId", dMsg.parentDeviceIdSpecified ? (object)dMsg.parentDeviceId : null),
                param("@portNumber", dMsg.portNumberSpecified ? (object)dMsg.portNumber : null),
                param("@name", dMsg.nameSpecified ? dMsg.name : null));
            dMsg.deviceId = lastInsertId();
        }

        /// <summary>
        /// Stores one parameter of the control and adds its message to cMsg.controlParameters.
        /// </summary>
        private void addControlParameter(MsgDevice.Control cMsg, ControlParameterType type, string name,
            uint peripheralParameterId, string resource, string value)
        {
            // A new message is built for each parameter, so cMsg receives objects that carry the
            // new ids.
            MsgDevice.ControlParameter cpMsg = new MsgDevice.ControlParameter();
            cpMsg.controlParameterTypeId = (uint)type;
            if (name != null)
            {
                cpMsg.name = name;
            }
            if (value != null)
            {
                cpMsg.value = value;
            }
            // 0 leaves the peripheral parameter unset, so it is stored as NULL.
            if (peripheralParameterId != 0)
            {
                cpMsg.peripheralParameterId = peripheralParameterId;
            }
            if (resource != null)
            {
                cpMsg.resource = resource;
            }
            // Inserted before being added to the list, so a failing insert leaves
            // cMsg.controlParameters unchanged.
            CreateControlParameter(cMsg.controlId, cpMsg, true);
            cMsg.controlParameters.Add(cpMsg);
        }

        /// <summary>
        /// The controls stored (all of them, or the one of controlId), by Sequence, each with its
        /// parameters (by id), its selections (by Sequence) and its number; owners gets each
        /// control's device control id. Called under _lock.
        /// </summary>
        private List<MsgDevice.Control> readControls(uint? controlId, Dictionary<uint, uint> owners)
        {
            // "(@controlId IS NULL OR ControlID = @controlId)" lets one statement serve both
            // cases: a NULL filter matches every row.
            const string controlsSql =
                "SELECT ControlID, DeviceControlID, ControlType, GroupNumber, Name, TypeName, ReadOnly, Sequence " +
                "FROM Control WHERE (@controlId IS NULL OR ControlID = @controlId) ORDER BY Sequence, ControlID;";
            const string parametersSql =
                "SELECT ControlParameterID, ControlID, ControlParameterTypeID, Name, Value, PeripheralParameterID, " +
                "LinkedControlID, ActiveLinkID, Resource " +
                "FROM ControlParameter WHERE (@controlId IS NULL OR ControlID = @controlId) ORDER BY ControlParameterID;";
            const string selectionsSql =
                "SELECT ControlSelectionID, ControlID, Name, Sequence " +
                "FROM ControlSelection WHERE (@controlId IS NULL OR ControlID = @controlId) ORDER BY Sequence, ControlSelectionID;";

            // null binds as NULL through param, selecting all controls.
            object filter = controlId.HasValue ? (object)controlId.Value : null;
            List<MsgDevice.Control> controls = new List<MsgDevice.Control>();
            Dictionary<uint, MsgDevice.Control> controlsById = new Dictionary<uint, MsgDevice.Control>();

            using (SQLiteCommand command = createCommand(controlsSql, param("@controlId", filter)))
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    MsgDevice.Control cMsg = new MsgDevice.Control();
                    cMsg.controlId = readUInt(reader, 0) ?? 0;
                    // Filled for every control read, so callers can look any returned control up
                    // in owners.
                    owners[cMsg.controlId] = readUInt(reader, 1) ?? 0;
                    uint? controlType = readUInt(reader, 2);
                    if (controlType != null)
                    {
                        cMsg.controlType = controlType.Value;
                    }
                    uint? group = readUInt(reader, 3);
                    if (group != null)
                    {
                        cMsg.group = group.Value;
                    }
                    string name = readString(reader, 4);
                    if (name != null)
                    {
                        cMsg.name = name;
                    }
                    string typeName = readString(reader, 5);
                    if (typeName != null)
                    {
                        cMsg.typename = typeName;
                    }
                    uint? readOnly = readUInt(reader, 6);
                    if (readOnly != null)
                    {
                        // Any non-zero stored value reads as true.
                        cMsg.@readonly = readOnly.Value != 0;
                    }
                    uint? sequence = readUInt(reader, 7);
                    if (sequence != null)
                    {
                        cMsg.sequence = sequence.Value;
                    }
                    controls.Add(cMsg);
                    controlsById[cMsg.controlId] = cMsg;
                }
            }

            using (SQLiteCommand command = createCommand(parametersSql, param("@controlId", filter)))
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    MsgDevice.Control cMsg;
                    // Rows belonging to controls not read above are skipped.
                    if (!controlsById.TryGetValue(readUInt(reader, 1) ?? 0, out cMsg))
                    {
                        continue;
                    }
                    MsgDevice.ControlParameter cpMsg = new MsgDevice.ControlParameter();
                    cpMsg.controlParameterId = readUInt(reader, 0) ?? 0;
                    cpMsg.controlParameterTypeId = readUInt(reader, 2) ?? 0;
                    string name = readString(reader, 3);
                    if (name != null)
                    {
                        cpMsg.name = name;
                    }
                    string value = readString(reader, 4);
                    if (value != null)
                    {
                        cpMsg.value = value;
                    }
                    uint? peripheralParameterId = readUInt(reader, 5);
                    if (peripheralParameterId != null)
                    {
                        cpMsg.peripheralParameterId = peripheralParameterId.Value;
                    }
                    uint? linkedControlId = readUInt(reader, 6);
                    if (linkedControlId != null)
                    {
                        cpMsg.controlId = linkedControlId.Value;
                    }
                    uint? activeLinkId = readUInt(reader, 7);
                    if (activeLinkId != null)
                    {
                        cpMsg.activeLinkId = activeLinkId.Value;
                    }
                    string resource = readString(reader, 8);
                    if (resource != null)
                    {
                        cpMsg.resource = resource;
                        uint number;
                        // Only a Value-type parameter's Resource of plain digits becomes the
                        // number: NumberStyles.None rejects signs and spaces, so "+12" or " 12"
                        // leave it unset. If a control has several such parameters, the last by id
                        // wins.
                        if (isValueType(cpMsg.controlParameterTypeId) &&
                            uint.TryParse(resource, NumberStyles.None, CultureInfo.InvariantCulture, out number))
                        {
                            cMsg.number = number;
                        }
                    }
                    cMsg.controlParameters.Add(cpMsg);
                }
            }

            using (SQLiteCommand command = createCommand(selectionsSql, param("@controlId", filter)))
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    MsgDevice.Control cMsg;
                    if (!controlsById.TryGetValue(readUInt(reader, 1) ?? 0, out cMsg))
                    {
                        continue;
                    }
                    MsgDevice.Control.ControlSelection csMsg = new MsgDevice.Control.ControlSelection();
                    csMsg.controlSelectionId = readUInt(reader, 0) ?? 0;
                    string name = readString(reader, 2);
                    if (name != null)
                    {
                        csMsg.name = name;
                    }
                    uint? sequence = readUInt(reader, 3);
                    if (sequence != null)
                    {
                        csMsg.sequence = sequence.Value;
                    }
                    cMsg.controlSelections.Add(csMsg);
                }
            }

            return controls;
        }

        private static bool isValueType(uint controlParameterTypeId)
        {
            // Must list the same four types that VALUE_TYPE_CONDITION binds through
            // valueTypeParameters.
            switch ((ControlParameterType)controlParameterTypeId)
            {
                case ControlParameterType.LevelValue:
                case ControlParameterType.SelectorValue:
                case ControlParameterType.BooleanValue:
                case ControlParameterType.CommandValue:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The control numbers in use: the Resources of the Value parameters that are numbers.
        /// Called under _lock.
        /// </summary>
        private HashSet<uint> readControlNumbers()
        {
            // Numbers outside 1 to 999 are included too, so IsControlNumberUnique sees them.
            const string sql = "SELECT Resource FROM ControlParameter WHERE Resource IS NOT NULL AND " + VALUE_TYPE_CONDITION + ";";

            HashSet<uint> numbers = new HashSet<uint>();
            using (SQLiteCommand command = createCommand(sql, valueTypeParameters()))
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    uint number;
                    // Resources that are not plain digits are ignored, as in readControls.
                    if (uint.TryParse(readString(reader, 0), NumberStyles.None, CultureInfo.InvariantCulture, out number))
                    {
                        numbers.Add(number);
                    }
                }
            }
            return numbers;
        }

        /// <summary>
        /// The names the query (with its @eventsType parameter) returns. Called under _lock.
        /// </summary>
        private HashSet<string> readNames(string sql, StringComparer comparer)
        {
            HashSet<string> names = new HashSet<string>(comparer);
            // @eventsType is always bound, so every query given to this method has to use it.
            using (SQLiteCommand command = createCommand(sql, param("@eventsType", (uint)DeviceControlType.ScheduledEvents)))
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Both queries exclude NULL names; duplicates under the chosen comparer
                    // collapse to one entry.
                    names.Add(readString(reader, 0));
                }
            }
            return names;
        }

        /// <summary>
        /// name, or name numbered ("name 2"), so that names does not hold it: a default name is
        /// always numbered from 1, another name only when taken, from 2.
        /// </summary>
        private static string uniqueName(string name, bool isDefault, HashSet<string> names)
        {
            // A default name is always numbered, even when the bare name is free.
            if (!isDefault && !names.Contains(name))
            {
                return name;
            }
            // The loop ends because names is finite. Example: not default, with "Pump" and "Pump
            // 2" taken, the result is "Pump 3"; a default "Level" with nothing taken gives "Level
            // 1".
            for (int number = isDefault ? 1 : 2; ; number++)
            {
                string numbered = name + " " + number.ToString(CultureInfo.InvariantCulture);
                if (!names.Contains(numbered))
                {
                    return numbered;
                }
            }
        }

        #endregion
    }
}
