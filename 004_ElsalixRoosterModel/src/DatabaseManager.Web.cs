/*
 * Stores and loads the web server's configuration. ReadWeb assembles one message from the Web row,
 * the pages, their elements and properties, and the image contents, attaching each child through
 * id-keyed dictionaries and skipping orphans. A new page is created together with its HTML content
 * record and built-in elements, and a new element together with its properties, each in a
 * transaction. The ids the database assigns are written back into the message objects. Deletes
 * remove properties, then elements, then the owning row. Page names are made unique
 * case-insensitively before use. Every database step holds _lock, and the private helpers expect
 * the caller to hold it already.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;

using ms = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The web server's part of the configuration: its settings, pages with their elements and
    /// element properties, the contents (page files, images, the access settings) and the users
    /// and their groups.
    /// </summary>
    public partial class DatabaseManager
    {
        #region Web

        /// <summary>
        /// The access settings' content is always content 1 (WebManager.UpdateACLContent).
        /// </summary>
        private const uint AC_WEB_CONTENT_ID = 1;

        /// <summary>
        /// The web settings with every page (elements, properties, an access list of its own) and
        /// every image content.
        /// </summary>
        internal ms.Web ReadWeb()
        {
            // Only the lowest-id Web row is read. When the table is empty, the message keeps its
            // default page id and access flag.
            const string webSql = "SELECT DefaultWebPageID, ACEnabled FROM Web ORDER BY WebID LIMIT 1;";
            const string pagesSql = "SELECT WebPageID, Name, WebContentID FROM WebPage ORDER BY WebPageID;";
            // Elements of all pages are sorted by Sequence and then id, so once they are split by
            // page each page's list is already in that order.
            const string elementsSql =
                "SELECT WebElementID, WebPageID, WebElementTypeID, Sequence FROM WebElement ORDER BY Sequence, WebElementID;";
            const string propertiesSql =
                "SELECT WebElementPropertyID, WebElementID, WebElementPropertyTypeID, Data FROM WebElementProperty " +
                "ORDER BY WebElementPropertyID;";
            const string imagesSql =
                "SELECT WebContentID, Subdirectory, Filename, WebContentType FROM WebContent " +
                "WHERE WebContentType IN (@jpeg, @png, @gif) ORDER BY WebContentID;";

            ms.Web web = new ms.Web();
            Dictionary<uint, ms.WebPage> pages = new Dictionary<uint, ms.WebPage>();
            Dictionary<uint, ms.WebElement> elements = new Dictionary<uint, ms.WebElement>();
            lock (_lock)
            {
                using (SQLiteCommand command = createCommand(webSql))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        web.defaultWebPageID = readUInt(reader, 0) ?? 0;
                        web.acEnabled = (readUInt(reader, 1) ?? 0) != 0;
                    }
                }
                // This is added whether or not a Web row exists, so every result lists the access
                // settings' content id.
                web.acWebContentID.Add(AC_WEB_CONTENT_ID);

                using (SQLiteCommand command = createCommand(pagesSql))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // newPageMessage also gives the page its own access list, keyed by the
                        // page id.
                        ms.WebPage page = newPageMessage(readUInt(reader, 0) ?? 0, readString(reader, 1) ?? "");
                        page.pageWebContentID = readUInt(reader, 2) ?? 0;
                        pages[page.webPageID] = page;
                        web.pages.Add(page);
                    }
                }

                using (SQLiteCommand command = createCommand(elementsSql))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ms.WebPage page;
                        // An element whose page was not read is skipped, and it is not indexed, so
                        // its properties are skipped too.
                        if (!pages.TryGetValue(readUInt(reader, 1) ?? 0, out page))
                        {
                            continue;
                        }
                        ms.WebElement element = new ms.WebElement();
                        element.webElementID = readUInt(reader, 0) ?? 0;
                        element.webElementTypeID = readUInt(reader, 2) ?? 0;
                        element.sequence = readUInt(reader, 3) ?? 0;
                        // Indexed by id so that the property rows below, read in property-id
                        // order, can be attached to their element.
                        elements[element.webElementID] = element;
                        page.webElements.Add(element);
                    }
                }

                using (SQLiteCommand command = createCommand(propertiesSql))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ms.WebElement element;
                        if (!elements.TryGetValue(readUInt(reader, 1) ?? 0, out element))
                        {
                            continue;
                        }
                        ms.WebElementProperty property = new ms.WebElementProperty();
                        property.webElementPropertyID = readUInt(reader, 0) ?? 0;
                        property.webElementPropertyTypeID = readUInt(reader, 2) ?? 0;
                        property.data = readString(reader, 3) ?? "";
                        element.webElementProperties.Add(property);
                    }
                }

                // Only JPEG, PNG and GIF contents are listed as images; page HTML and any other
                // type are left out. readContent expects the columns in this query's order.
                using (SQLiteCommand command = createCommand(imagesSql,
                    param("@jpeg", (int)WebContentType.JPEG), param("@png", (int)WebContentType.PNG), param("@gif", (int)WebContentType.GIF)))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        web.images.Add(readContent(reader));
                    }
                }
            }
            return web;
        }

        internal void UpdateWeb(ms.Web web)
        {
            // The statement has no WHERE, so it sets every Web row, while ReadWeb reads only the
            // first.
            const string sql = "UPDATE Web SET DefaultWebPageID = @defaultWebPageId, ACEnabled = @acEnabled;";

            lock (_lock)
            {
                execute(nameof(UpdateWeb), sql,
                    param("@defaultWebPageId", idOrNull(web.defaultWebPageIDSpecified, web.defaultWebPageID)),
                    param("@acEnabled", web.acEnabled));
            }
        }

        /// <summary>
        /// Stores a new page with its HTML content record and the built-in elements: title, theme
        /// and background, and for the login page ("login") the access code entry and the login
        /// button. Any other page gets a free default name ("Page1", "Page2").
        /// </summary>
        internal ms.WebPage CreateWebPage(bool login)
        {
            const string insertPage = "INSERT INTO WebPage (Name, WebContentID) VALUES (@name, @webContentId);";

            // The name is chosen before the insert, under its own hold of _lock.
            string name = login ? "login" : UniquifyPageName("Page", true);
            // CreateWebContent takes _lock itself and runs before the transaction below, so the
            // content row is not part of that transaction.
            ms.WebContent content = CreateWebContent(WebContentType.HTML, name + ".html");
            ms.WebPage page;
            lock (_lock)
            {
                // The page row and its built-in elements commit as one unit. If one insert throws,
                // disposing the uncommitted transaction rolls the others back.
                using (SQLiteTransaction transaction = _connection.BeginTransaction())
                {
                    execute(nameof(CreateWebPage), insertPage, param("@name", name), param("@webContentId", content.webContentID));
                    // The page id must be read right after the page insert, before the element
                    // inserts change the last inserted id.
                    page = newPageMessage(lastInsertId(), name);
                    page.pageWebContentID = content.webContentID;

                    addBuiltInElement(page, WebElementType.Title, WebElement.WebElementPropertyType.Text, name);
                    // The theme is stored as the enum's integer in invariant-culture text, so the
                    // stored form does not depend on the current culture.
                    addBuiltInElement(page, WebElementType.Theme, WebElement.WebElementPropertyType.Theme, ((int)Theme.Light).ToString(CultureInfo.InvariantCulture));
                    addBuiltInElement(page, WebElementType.Backround,
                        WebElement.WebElementPropertyType.BackgroundColorUseTheme, "1",
                        WebElement.WebElementPropertyType.BackgroundColor, "#FFFFFF");
                    // The login page's two extra elements get fixed positions and sizes, all
                    // stored as strings like every other property.
                    if (login)
                    {
                        addBuiltInElement(page, WebElementType.AccessCode,
                            WebElement.WebElementPropertyType.X, "20", WebElement.WebElementPropertyType.Y, "60",
                            WebElement.WebElementPropertyType.Width, "200", WebElement.WebElementPropertyType.Size, "1",
                            WebElement.WebElementPropertyType.TextColorUseTheme, "1", WebElement.WebElementPropertyType.TextColor, "#000000");
                        addBuiltInElement(page, WebElementType.Login,
                            WebElement.WebElementPropertyType.X, "20", WebElement.WebElementPropertyType.Y, "110",
                            WebElement.WebElementPropertyType.Width, "120", WebElement.WebElementPropertyType.Size, "1",
                            WebElement.WebElementPropertyType.Text, "Log In",
                            WebElement.WebElementPropertyType.TextColorUseTheme, "1", WebElement.WebElementPropertyType.TextColor, "#000000");
                    }
                    transaction.Commit();
                }
            }
            return page;
        }

        internal void UpdateWebPage(ms.WebPage page)
        {
            const string sql = "UPDATE WebPage SET Name = @name, WebContentID = @webContentId WHERE WebPageID = @webPageId;";

            lock (_lock)
            {
                // Only the name and the content id are written; elements and properties change
                // through their own methods.
                execute(nameof(UpdateWebPage), sql,
                    param("@name", page.name), param("@webContentId", page.pageWebContentID), param("@webPageId", page.webPageID));
            }
        }

        /// <summary>
        /// Deletes the page with every element it still holds (the built-in ones too).
        /// </summary>
        internal void DeleteWebPage(ms.WebPage page)
        {
            // Properties are found through a subquery on WebElement, so they must go while the
            // element rows still exist. Elements then go before the page.
            const string sql =
                "DELETE FROM WebElementProperty WHERE WebElementID IN (SELECT WebElementID FROM WebElement WHERE WebPageID = @webPageId); " +
                "DELETE FROM WebElement WHERE WebPageID = @webPageId; " +
                "DELETE FROM WebPage WHERE WebPageID = @webPageId;";

            lock (_lock)
            {
                // A single command carries all three statements, and System.Data.SQLite runs them
                // one after another.
                execute(nameof(DeleteWebPage), sql, param("@webPageId", page.webPageID));
            }
        }

        /// <summary>
        /// name, or name numbered ("Page1", "Home2": a page's name is its file name, so without a
        /// space) so that no page has it, ignoring case: a default name always from 1, another
        /// name only when taken, from 2.
        /// </summary>
        internal string UniquifyPageName(string name, bool isDefault)
        {
            const string sql = "SELECT Name FROM WebPage WHERE Name IS NOT NULL;";

            // Names are compared ignoring case, so a stored "page1" blocks "Page1".
            HashSet<string> names = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            lock (_lock)
            {
                using (SQLiteCommand command = createCommand(sql))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        names.Add(readString(reader, 0));
                    }
                }
            }
            // For example, with names {page1, Home}: ("Page", true) skips the taken Page1 and
            // returns Page2; ("Home", false) returns Home2; ("About", false) returns About
            // unchanged.
            if (!isDefault && !names.Contains(name))
            {
                return name;
            }
            // The set is a finite snapshot, so counting upward always reaches a free name. The
            // lock was released after the read, so that snapshot is what is checked.
            for (int number = isDefault ? 1 : 2; ; number++)
            {
                string numbered = name + number.ToString(CultureInfo.InvariantCulture);
                if (!names.Contains(numbered))
                {
                    return numbered;
                }
            }
        }

        #endregion

        #region Web contents

        /// <summary>
        /// A new content record, with no data yet.
        /// </summary>
        internal ms.WebContent CreateWebContent(WebContentType type, string filename)
        {
            const string sql = "INSERT INTO WebContent (Filename, WebContentType) VALUES (@filename, @type);";

            ms.WebContent content = new ms.WebContent();
            lock (_lock)
            {
                execute(nameof(CreateWebContent), sql, param("@filename", filename), param("@type", (int)type));
                // The id comes from lastInsertId inside the same lock as the insert. The filename
                // and type are copied onto the message from the arguments and not read back.
                content.webContentID = lastInsertId();
            }
            content.filename = filename;
            content.webContentType = (int)type;
            return content;
        }

        /// <summary>
        /// Stores the file at path as the content record's data, name and type; the record is made
        /// when there is none with the id.
        /// </summary>
        internal ms.WebContent UpdateWebContent(string path, string filename, WebContentType type, uint webContentId)
        {
            const string sql =
                "INSERT OR REPLACE INTO WebContent (WebContentID, Filename, WebContentType, Data) " +
                "VALUES (@webContentId, @filename, @type, @data);";

            // The file is read before taking _lock, so disk I/O does not hold up other database
            // calls. A file that cannot be read throws before anything is written.
            byte[] data = File.ReadAllBytes(path);
            ms.WebContent content = new ms.WebContent();
            lock (_lock)
            {
                // An id of 0 is bound as NULL, so the database chooses the id. Because REPLACE
                // removes any row it collides with before inserting, columns not listed here, such
                // as Subdirectory, get their defaults rather than their old values.
                execute(nameof(UpdateWebContent), sql,
                    param("@webContentId", webContentId == 0 ? null : (object)webContentId),
                    param("@filename", filename), param("@type", (int)type), param("@data", data));
                // For a new record the id comes from lastInsertId; otherwise the given id is kept.
                content.webContentID = webContentId == 0 ? lastInsertId() : webContentId;
            }
            content.filename = filename;
            content.webContentType = (int)type;
            return content;
        }

        internal void RenameWebContent(uint webContentId, string filename)
        {
            const string sql = "UPDATE WebContent SET Filename = @filename WHERE WebContentID = @webContentId;";

            lock (_lock)
            {
                execute(nameof(RenameWebContent), sql, param("@filename", filename), param("@webContentId", webContentId));
            }
        }

        internal void DeleteWebContent(uint webContentId)
        {
            const string sql = "DELETE FROM WebContent WHERE WebContentID = @webContentId;";

            lock (_lock)
            {
                execute(nameof(DeleteWebContent), sql, param("@webContentId", webContentId));
            }
        }

        /// <summary>
        /// The content's stored data; empty when it has none.
        /// </summary>
        internal byte[] ReadWebContentData(uint webContentId)
        {
            const string sql = "SELECT Data FROM WebContent WHERE WebContentID = @webContentId;";

            lock (_lock)
            {
                // No row, a NULL Data or a non-blob value all fail the byte[] cast and give an
                // empty array.
                return scalar(sql, param("@webContentId", webContentId)) as byte[] ?? new byte[0];
            }
        }

        #endregion

        #region Web elements

        /// <summary>
        /// Stores a new element of the page with its properties, and sets their ids.
        /// </summary>
        internal void CreateWebElement(ms.WebPage page, ref ms.WebElement element)
        {
            lock (_lock)
            {
                // The element and its properties commit together, or roll back together when the
                // transaction is disposed without Commit.
                using (SQLiteTransaction transaction = _connection.BeginTransaction())
                {
                    insertWebElement(page, element, nameof(CreateWebElement));
                    transaction.Commit();
                }
            }
        }

        internal void UpdateWebElement(ms.WebElement element)
        {
            // Only the element's position in its page changes; properties go through
            // UpdateWebElementProperty.
            const string sql = "UPDATE WebElement SET Sequence = @sequence WHERE WebElementID = @webElementId;";

            lock (_lock)
            {
                execute(nameof(UpdateWebElement), sql, param("@sequence", element.sequence), param("@webElementId", element.webElementID));
            }
        }

        internal void DeleteWebElement(ms.WebElement element)
        {
            // Properties are deleted before their element so that none is left pointing at it.
            const string sql =
                "DELETE FROM WebElementProperty WHERE WebElementID = @webElementId; " +
                "DELETE FROM WebElement WHERE WebElementID = @webElementId;";

            lock (_lock)
            {
                execute(nameof(DeleteWebElement), sql, param("@webElementId", element.webElementID));
            }
        }

        internal void UpdateWebElementProperty(ms.WebElementProperty property)
        {
            // Only the data changes; the property keeps its element and its type.
            const string sql = "UPDATE WebElementProperty SET Data = @data WHERE WebElementPropertyID = @webElementPropertyId;";

            lock (_lock)
            {
                execute(nameof(UpdateWebElementProperty), sql,
                    param("@data", property.data), param("@webElementPropertyId", property.webElementPropertyID));
            }
        }

        #endregion

        #region Users

        /// <summary>
        /// The user groups, everyone's first: everyone's holds every user, any other its members.
        /// </summary>
        internal List<ms.UserGroup> ReadUserGroups()
        {
            // Everyone DESC puts the groups flagged everyone ahead of the others, and each part is
            // in id order.
            const string groupsSql = "SELECT UserGroupID, Name, Everyone FROM UserGroup ORDER BY Everyone DESC, UserGroupID;";
            const string usersSql =
                "SELECT UserID, Name, Code FROM User WHERE @everyone = 1 OR UserID IN " +
                "(SELECT UserID FROM UserGroupMember WHERE UserGroupID = @userGroupId) ORDER BY UserID;";

            List<ms.UserGroup> groups = new List<ms.UserGroup>();
            lock (_lock)
            {
                using (SQLiteCommand command = createCommand(groupsSql))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ms.UserGroup group = new ms.UserGroup();
                        group.userGroupID = readUInt(reader, 0) ?? 0;
                        group.name = readString(reader, 1) ?? "";
                        group.everyone = (readUInt(reader, 2) ?? 0) != 0;
                        groups.Add(group);
                    }
                }
                foreach (ms.UserGroup group in groups)
                {
                    // For a group flagged everyone, @everyone is true and the = 1 test admits
                    // every user. For any other group, only the membership subquery selects users.
                    using (SQLiteCommand command = createCommand(usersSql,
                        param("@everyone", group.everyone), param("@userGroupId", group.userGroupID)))
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ms.User user = new ms.User();
                            user.userID = readUInt(reader, 0) ?? 0;
                            user.name = readString(reader, 1) ?? "";
                            user.code = readString(reader, 2) ?? "";
                            group.users.Add(user);
                        }
                    }
                }
            }
            return groups;
        }

        internal void UpdateUser(ms.User user)
        {
            // Only the name and the code change; group membership is not touched.
            const string sql = "UPDATE User SET Name = @name, Code = @code WHERE UserID = @userId;";

            lock (_lock)
            {
                execute(nameof(UpdateUser), sql, param("@name", user.name), param("@code", user.code), param("@userId", user.userID));
            }
        }

        #endregion

        #region Web helpers

        /// <summary>
        /// A page message with its own, empty access list.
        /// </summary>
        private static ms.WebPage newPageMessage(uint webPageId, string name)
        {
            ms.WebPage page = new ms.WebPage();
            page.webPageID = webPageId;
            page.name = name;
            // Each page gets a fresh access list whose id equals the page id, so a page and its
            // list share one number.
            page.webACL = new ms.WebACL();
            page.webACL.webACLID = webPageId;
            page.webACL.webPageID = webPageId;
            return page;
        }

        private static ms.WebContent readContent(SQLiteDataReader reader)
        {
            ms.WebContent content = new ms.WebContent();
            content.webContentID = readUInt(reader, 0) ?? 0;
            string subdirectory = readString(reader, 1);
            // The subdirectory is assigned only when it is stored, so a null column leaves the
            // message's own default in place.
            if (subdirectory != null)
            {
                content.subdirectory = subdirectory;
            }
            content.filename = readString(reader, 2) ?? "";
            content.webContentType = (int)(readUInt(reader, 3) ?? 0);
            return content;
        }

        /// <summary>
        /// Adds a built-in element, its properties given as type and value pairs, to a new page.
        /// Called under _lock.
        /// </summary>
        private void addBuiltInElement(ms.WebPage page, WebElementType type, params object[] properties)
        {
            ms.WebElement element = new ms.WebElement();
            element.webElementTypeID = (uint)type;
            // The arguments must come in (type, value) pairs: even positions hold
            // WebElementPropertyType values and odd positions hold strings. For example, (X, "20",
            // Y, "60") makes two properties.
            for (int i = 0; i < properties.Length; i += 2)
            {
                ms.WebElementProperty property = new ms.WebElementProperty();
                property.webElementPropertyTypeID = (uint)(WebElement.WebElementPropertyType)properties[i];
                property.data = (string)properties[i + 1];
                element.webElementProperties.Add(property);
            }
            insertWebElement(page, element, nameof(CreateWebPage));
            // The element is added to the page message only after insertWebElement has set its
            // ids.
            page.webElements.Add(element);
        }

        /// <summary>
        /// Inserts the element and its properties and sets their ids. Called under _lock.
        /// </summary>
        private void insertWebElement(ms.WebPage page, ms.WebElement element, string method)
        {
            const string insertElement =
                "INSERT INTO WebElement (WebPageID, WebElementTypeID, Sequence) VALUES (@webPageId, @typeId, @sequence);";
            const string insertProperty =
                "INSERT INTO WebElementProperty (WebElementID, WebElementPropertyTypeID, Data) VALUES (@webElementId, @typeId, @data);";

            // The element's own sequence is stored as given. The ids are written into the same
            // objects the caller holds, so the messages come back carrying database ids.
            execute(method, insertElement,
                param("@webPageId", page.webPageID), param("@typeId", element.webElementTypeID), param("@sequence", element.sequence));
            element.webElementID = lastInsertId();
            foreach (ms.WebElementProperty property in element.webElementProperties)
            {
                execute(method, insertProperty,
                    param("@webElementId", element.webElementID), param("@typeId", property.webElementPropertyTypeID),
                    param("@data", property.data));
                // Each property id is read right after its own insert, before the next insert
                // replaces the last id.
                property.webElementPropertyID = lastInsertId();
            }
        }

        #endregion
    }
}
