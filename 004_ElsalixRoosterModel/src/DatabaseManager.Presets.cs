/*
 * Keeps presets and the control values they recall. A new preset gets its id from the database,
 * members are set or removed one control at a time, and ReadPresets rebuilds every preset with one
 * query for the presets and then one more query per preset for its members. Every method holds
 * _lock, so an id read back or a multi-step read is never interleaved with another locked write.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The presets' rows: each preset's name and priority, and its controls with the values it
    /// recalls.
    /// </summary>
    public partial class DatabaseManager
    {
        /// <summary>
        /// A stored preset as read back.
        /// </summary>
        internal class PresetRow
        {
            public uint PresetID;
            public string Name;
            public int Priority;
            /// <summary>
            /// Keyed by control id, so a control appears at most once per preset. A value can be
            /// null, meaning nothing is recalled yet.
            /// </summary>
            public Dictionary<uint, string> Members = new Dictionary<uint, string>();
        }

        internal uint CreatePreset(string name, int priority)
        {
            lock (_lock)
            {
                execute(nameof(CreatePreset), "INSERT INTO Preset (Name, Priority) VALUES (@name, @priority);",
                    param("@name", name), param("@priority", priority));
                // lastInsertId is read inside the same lock as the insert, so no other insert made
                // under _lock can come between them and change the id returned.
                return lastInsertId();
            }
        }

        internal void UpdatePreset(uint presetId, string name, int priority)
        {
            lock (_lock)
            {
                execute(nameof(UpdatePreset), "UPDATE Preset SET Name = @name, Priority = @priority WHERE PresetID = @presetId;",
                    param("@name", name), param("@priority", priority), param("@presetId", presetId));
            }
        }

        internal void DeletePreset(uint presetId)
        {
            lock (_lock)
            {
                // Members are removed first so that no PresetMember row is left pointing at a
                // deleted preset.
                execute(nameof(DeletePreset), "DELETE FROM PresetMember WHERE PresetID = @presetId;", param("@presetId", presetId));
                execute(nameof(DeletePreset), "DELETE FROM Preset WHERE PresetID = @presetId;", param("@presetId", presetId));
            }
        }

        /// <summary>
        /// Stores a control of the preset with the value it recalls (null for none yet).
        /// </summary>
        internal void SetPresetMember(uint presetId, uint controlId, string value)
        {
            lock (_lock)
            {
                // INSERT OR REPLACE replaces, instead of failing, any row this one collides with
                // on a unique constraint. When it does replace, the row gets a new rowid, so that
                // member moves to the end of the rowid order ReadPresets uses.
                execute(nameof(SetPresetMember), "INSERT OR REPLACE INTO PresetMember (PresetID, ControlID, Value) VALUES (@presetId, @controlId, @value);",
                    param("@presetId", presetId), param("@controlId", controlId), param("@value", value));
            }
        }

        internal void DeletePresetMember(uint presetId, uint controlId)
        {
            lock (_lock)
            {
                execute(nameof(DeletePresetMember), "DELETE FROM PresetMember WHERE PresetID = @presetId AND ControlID = @controlId;",
                    param("@presetId", presetId), param("@controlId", controlId));
            }
        }

        /// <summary>
        /// The presets in priority order, with their members.
        /// </summary>
        internal List<PresetRow> ReadPresets()
        {
            List<PresetRow> presets = new List<PresetRow>();
            lock (_lock)
            {
                using (SQLiteCommand command = createCommand("SELECT PresetID, Name, Priority FROM Preset ORDER BY Priority, PresetID;"))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Presets come back with the lowest priority first, and ties go by id. A
                        // null column becomes 0 or an empty name.
                        presets.Add(new PresetRow() { PresetID = readUInt(reader, 0) ?? 0, Name = readString(reader, 1) ?? "", Priority = (int)(readUInt(reader, 2) ?? 0) });
                    }
                }
                foreach (PresetRow preset in presets)
                {
                    // The preset reader is already closed when these per-preset queries run, so
                    // only one reader is open on the connection at a time.
                    using (SQLiteCommand command = createCommand("SELECT ControlID, Value FROM PresetMember WHERE PresetID = @presetId ORDER BY rowid;",
                        param("@presetId", preset.PresetID)))
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // readString has no fallback here, so a stored null stays null, the
                            // same "none yet" that SetPresetMember accepts.
                            preset.Members[readUInt(reader, 0) ?? 0] = readString(reader, 1);
                        }
                    }
                }
            }
            return presets;
        }
    }
}
