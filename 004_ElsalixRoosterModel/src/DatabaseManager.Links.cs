/*
 * Reads and writes the link tables: one Link row per link, holding a caller-chosen id, a name, a
 * priority and a selector flag, and LinkParticipant rows that tie a link to control parameters.
 * Every method holds _lock while it uses the shared connection. Deleting a link removes its
 * participants before the link row. ReadLinks and ReadLinkParticipants return flat lists that the
 * caller joins by link id.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The links' rows: each link's name, priority and whether it ties selectors, and its
    /// participants' control parameters.
    /// </summary>
    public partial class DatabaseManager
    {
        /// <summary>
        /// A stored link as read back.
        /// </summary>
        internal class LinkRow
        {
            public uint LinkID;
            public string Name;
            public uint Priority;
            public bool Selector;
        }

        /// <summary>
        /// The caller chooses the link id here; it is not taken from lastInsertId. Selector is
        /// written only at creation, because UpdateLink changes just the name and the priority.
        /// </summary>
        internal void CreateLink(uint linkId, string name, uint priority, bool selector)
        {
            lock (_lock)
            {
                execute(nameof(CreateLink), "INSERT INTO Link (LinkID, Name, Priority, Selector) VALUES (@linkId, @name, @priority, @selector);",
                    param("@linkId", linkId), param("@name", name), param("@priority", priority), param("@selector", selector));
            }
        }

        internal void UpdateLink(uint linkId, string name, uint priority)
        {
            lock (_lock)
            {
                execute(nameof(UpdateLink), "UPDATE Link SET Name = @name, Priority = @priority WHERE LinkID = @linkId;",
                    param("@name", name), param("@priority", priority), param("@linkId", linkId));
            }
        }

        internal void DeleteLink(uint linkId)
        {
            lock (_lock)
            {
                // Participants are removed first so that no LinkParticipant row is left naming a
                // link that is gone. Both deletes run under one hold of _lock.
                execute(nameof(DeleteLink), "DELETE FROM LinkParticipant WHERE LinkID = @linkId;", param("@linkId", linkId));
                execute(nameof(DeleteLink), "DELETE FROM Link WHERE LinkID = @linkId;", param("@linkId", linkId));
            }
        }

        /// <summary>
        /// Stores a participant of the link, after those stored before it.
        /// </summary>
        internal void CreateLinkParticipant(uint linkId, uint controlParameterId)
        {
            lock (_lock)
            {
                execute(nameof(CreateLinkParticipant), "INSERT INTO LinkParticipant (LinkID, ControlParameterID) VALUES (@linkId, @controlParameterId);",
                    param("@linkId", linkId), param("@controlParameterId", controlParameterId));
            }
        }

        /// <summary>
        /// The links by id.
        /// </summary>
        internal List<LinkRow> ReadLinks()
        {
            List<LinkRow> links = new List<LinkRow>();
            lock (_lock)
            {
                using (SQLiteCommand command = createCommand("SELECT LinkID, Name, Priority, Selector FROM Link ORDER BY LinkID;"))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A null id or priority reads as 0 and a null name as an empty string.
                        // Selector is true only for a stored 1, so 0, null or any other number
                        // reads as false.
                        links.Add(new LinkRow() { LinkID = readUInt(reader, 0) ?? 0, Name = readString(reader, 1) ?? "", Priority = readUInt(reader, 2) ?? 0, Selector = readUInt(reader, 3) == 1 });
                    }
                }
            }
            return links;
        }

        /// <summary>
        /// The participants (link id, control parameter id) in the order they joined their links.
        /// </summary>
        internal List<KeyValuePair<uint, uint>> ReadLinkParticipants()
        {
            // This is a list of pairs, not a dictionary, because one link id appears once for each
            // of its participants. Ordering by Sequence keeps each link's participants in the
            // order they joined.
            List<KeyValuePair<uint, uint>> participants = new List<KeyValuePair<uint, uint>>();
            lock (_lock)
            {
                using (SQLiteCommand command = createCommand("SELECT LinkID, ControlParameterID FROM LinkParticipant ORDER BY Sequence;"))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        participants.Add(new KeyValuePair<uint, uint>(readUInt(reader, 0) ?? 0, readUInt(reader, 1) ?? 0));
                    }
                }
            }
            return participants;
        }
    }
}
