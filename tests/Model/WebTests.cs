/*
 * Exercises the Model's web content end to end against a real SQLite configuration file and a real
 * local content folder. Each test builds or opens a configuration through ConfigManager, changes
 * pages, elements, images or access settings through WebManager, then checks three outputs: rows
 * read back with raw SQL, files written into the content folder, and the web control messages the
 * adapter last sent. Most tests then close and reopen the file to show the stored state loads back
 * into the same object graph. The constructor gives every test a fresh temporary folder and an
 * emptied content folder, and Dispose releases pooled SQLite handles before deleting the temporary
 * folder.
 */
using System;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using Elsalix.common.messages.ops;
using WebControl = Elsalix.common.messages.ops.WebControl;
using Elsalix.ElsalixFrame.Utilities;
using Image = Elsalix.Rooster.Model.Image;
using Elsalix.Rooster.Comm;
using Elsalix.Rooster.Model;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// The web server's pages, run through the Model offline: pages and their elements, images,
    /// users and access settings, written to the local web content folder.
    /// </summary>
    public class WebTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps each test's configuration file apart from every other run.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "web-test-" + Guid.NewGuid().ToString("N"));
        // The folder WebManager names (the installer makes it; a run here makes it first).
        private readonly string _content = Path.GetTempPath() + "HalogenWebContent";
        /// <summary>
        /// Set in the constructor to configuration.hal inside _folder; every ConfigManager.New/Open
        /// and every Query in a test uses this path.
        /// </summary>
        private readonly string _file;

        /// <summary>
        /// xUnit makes a new instance per test, so this runs before each test and leaves the
        /// content folder existing and empty.
        /// </summary>
        public WebTests()
        {
            Directory.CreateDirectory(_folder);
            if (Directory.Exists(_content))
            {
                // Files left by an earlier test would otherwise satisfy the Written and
                // File.Exists checks below.
                Directory.Delete(_content, true);
            }
            Directory.CreateDirectory(_content);
            _file = Path.Combine(_folder, "configuration.hal");
        }

        /// <summary>
        /// xUnit calls this after each test.
        /// </summary>
        public void Dispose()
        {
            // Pooled connections can keep the database file open, and Directory.Delete would then
            // fail on it.
            SQLiteConnection.ClearAllPools();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Reads a file from the content folder; throws if the Model has not written it.
        /// </summary>
        private string Written(string name)
        {
            return File.ReadAllText(Path.Combine(_content, name));
        }

        /// <summary>
        /// Opens a fresh connection per call, so it sees only what the Model has already written to
        /// the file. ExecuteScalar returns the first column of the first row, and SQLite gives
        /// COUNT(*) back as a long, hence the 1L and 0L in the assertions.
        /// </summary>
        private object Query(string sql)
        {
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + _file))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                {
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// The constructor's result is discarded; the tests rely on the new page being appended to
        /// WebPages, so Last() returns it.
        /// </summary>
        private static WebPage NewPage(ConfigManager configMgr)
        {
            new WebPage(configMgr);
            return configMgr.WebManager.WebPages.Last();
        }

        /// <summary>
        /// True when the adapter's last outgoing message holds a WebControl entry with this action
        /// naming exactly one content item.
        /// </summary>
        private static bool Sent(ConfigManager configMgr, WebControl.Action action)
        {
            return configMgr.adapter.LastSent.opsMessages.Any(m => m.messageType == OpsMessage.MessageType.WebControl &&
                m.webcontrol.Any(w => w.action == action && w.webContentIds.Count == 1));
        }

        [Fact]
        public void ANewPageWithItsElementsIsStoredWrittenAndComesBack()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL2);
            // Adding a device gives the web controls below real controls to point at; the three
            // controls all come from the first control list of that device.
            ControlList list = configMgr.ConfiguredHost.Ports[0].AddDevice(999, configMgr).DeviceControls[DeviceControl.THRD_PRTY][0].Controls[0];
            Control toggle = list.AddControl(ControlType.Toggle);
            Control level = list.AddControl(ControlType.Level);
            Control selector = list.AddControl(ControlType.Selector);
            WebManager web = configMgr.WebManager;

            WebPage page = NewPage(configMgr);
            page.Name = "Main";
            WebPage second = NewPage(configMgr);
            web.DefaultPage = page;
            page.Title.Name = "Lobby";
            // The text holds a backslash and a line break, so the quoting check below has
            // something to escape.
            new WebLabel(configMgr, page, new Point(10, 10), 30, 100, "#000000", "#FFFFFF", "#000000").Text = "Doors A\\B\nopen";
            // Under a decimal comma culture a position is still written with a point.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE formats 10.5 as "10,5", so culture-dependent formatting of the position would
            // break the assertion.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                new WebLabel(configMgr, second, new Point(10.5, 10), 30, 100, "#000000", "#FFFFFF", "#000000");
                Assert.Contains("top:10px; left:10.5px", Written("Page1.html"));
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave later code on this
                // thread under de-DE.
                Thread.CurrentThread.CurrentCulture = culture;
            }
            new WebToggleControl(configMgr, page, toggle, new Point(10, 50), 80, 60, 10, 40, "#000000", "#00FF00", "#000000", "#FF0000", "#000000");
            new WebLevelControl(configMgr, page, level, new Point(10, 90), 200, 60, 10, 80, "#000000", "#FFFFFF", "#000000");
            new WebSelectorControl(configMgr, page, selector, new Point(10, 130), 120, 60, 10, 120, "#000000", "#FFFFFF", "#00FF00", "#888888", "#000000");
            new WebLink(configMgr, page, second, new Point(10, 170), 30, 100, "#000000");
            string imageFile = Path.Combine(_folder, "our logo.png");
            // 100 bytes with values 0 to 99, so the stored image can be compared byte for byte and
            // its size checked as 100 below.
            File.WriteAllBytes(imageFile, Enumerable.Range(0, 100).Select(i => (byte)i).ToArray());
            web.AddImage(imageFile, Image.getTypeFromExtension(".png"));
            Image image = web.Images.Single();
            new WebImage(configMgr, page, new Point(200, 10), 50, 50, image, 1.0);
            web.AccessControlEnabled = true;
            new WebLogoutButton(configMgr, page, new Point(200, 100), 100, "#000000");
            // Adding the elements and images made the adapter send a WebControl Update for one
            // content item.
            Assert.True(Sent(configMgr, WebControl.Action.Update));

            // In the database, the page folder and web.cfg.
            Assert.Equal("Page1", second.Name);
            // Seven of the expected rows are the seven elements constructed on Main above, the
            // same seven types checked after reopening.
            Assert.Equal(3L + 7L, Query("SELECT COUNT(*) FROM WebElement e JOIN WebPage p ON p.WebPageID = e.WebPageID WHERE p.Name = 'Main'"));
            string html = Written("Main.html");
            Assert.Contains("<title>Lobby</title>", html);
            // A label's backslash and line break stay inside the script's quoted text.
            Assert.Contains(@"'Doors A\\B\nopen'", html);
            Assert.Contains("Style.setupToggleSwitch('T-" + toggle.Number + "'", html);
            Assert.Contains("Style.setupLevelVert('L-" + level.Number + "', 'NORMAL'", html);
            Assert.Contains("Style.setupSelectorButtonVert('S-" + selector.Number + "'", html);
            Assert.Contains("'Page1.html');", html);
            // The image was added as "our logo.png"; the page refers to it as our_logo.png, and
            // the copy under that name must match the source bytes.
            Assert.Contains("'our_logo.png', '50', '0');", html);
            Assert.Contains("Style.setupLogOutButton('LO-", html);
            Assert.Equal(File.ReadAllBytes(imageFile), File.ReadAllBytes(Path.Combine(_content, "our_logo.png")));
            Assert.Contains("Style.setupLogInButton('LI-", Written("login.html"));
            // Access control was switched on without setting a code, and the test expects 1234 as
            // the code written. Carriage returns are stripped so the comparison holds with either
            // line ending.
            Assert.Equal("DefaultPage:Main.html\nACEnabled:True\nACCode:1234\n", Written("web.cfg").Replace("\r", ""));
            // Closing before reopening makes the next Open read only what was stored.
            configMgr.Close();

            ConfigManager loaded = ConfigManager.Open(_file);
            WebManager loadedWeb = loaded.WebManager;
            // The login page follows the two pages made here because access control was enabled.
            Assert.Equal(new[] { "Main", "Page1", "login" }, loadedWeb.WebPages.Select(p => p.Name));
            WebPage loadedPage = loadedWeb.WebPages[0];
            // Assert.Same shows the stored default resolves to the loaded page object itself, not
            // a copy.
            Assert.Same(loadedPage, loadedWeb.DefaultPage);
            Assert.Equal("Lobby", loadedPage.Title.Name);
            Assert.Equal(new[] { typeof(WebLabel), typeof(WebToggleControl), typeof(WebLevelControl), typeof(WebSelectorControl),
                typeof(WebLink), typeof(WebImage), typeof(WebLogoutButton) }, loadedPage.WebElements.Select(e => e.GetType()));
            // The link's target is restored as a reference to the second loaded page.
            Assert.Same(loadedWeb.WebPages[1], loadedPage.WebElements.OfType<WebLink>().Single().TargetPage);
            Assert.Equal(level.ControlID, loadedPage.WebElements.OfType<WebLevelControl>().Single().Control.ControlID);
            Image loadedImage = loadedWeb.Images.Single();
            Assert.Same(loadedImage, loadedPage.WebElements.OfType<WebImage>().Single().image);
            Assert.Equal(File.ReadAllBytes(imageFile), loadedImage.Bytes);
            Assert.Equal(100, loadedWeb.TotalImageBytes);
            Assert.True(loadedWeb.WebPages[2].IsLoginPage);
            Assert.True(loadedWeb.AccessControlEnabled);
            Assert.Equal("1234", loadedWeb.AccessCode);
            loaded.Close();
        }

        [Fact]
        public void AccessControlWritesWhoMayOpenThePagesAndElementsReorderThePage()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL2);
            // Closed first so the rows below go straight into the file, and the Model meets them
            // only when it opens it again.
            configMgr.Close();
            // Users and a group of two of them, stored with the configuration.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + _file))
            {
                connection.Open();
                new SQLiteCommand("INSERT INTO User (UserID, Name, Code) VALUES (2, 'Desk', '2222'), (3, 'Guest', '3333');" +
                    "INSERT INTO UserGroup (UserGroupID, Name, Everyone) VALUES (2, 'Staff', 0);" +
                    "INSERT INTO UserGroupMember (UserGroupID, UserID) VALUES (2, 2), (2, 3);", connection).ExecuteNonQuery();
            }
            // Releases the pooled connection so the file is not held when ConfigManager opens it.
            SQLiteConnection.ClearAllPools();

            configMgr = ConfigManager.Open(_file);
            WebManager web = configMgr.WebManager;
            Assert.Equal(new[] { "Everyone", "Staff" }, web.Groups.Select(g => g.Name));
            // The user that existed before the inserts has an empty code; 2222 and 3333 are the
            // two users inserted above.
            Assert.Equal(new[] { "", "2222", "3333" }, web.Users.Select(u => u.Code));
            // Staff holds exactly the two inserted users, in the same order as WebManager.Users.
            Assert.Equal(web.Users.Skip(1), web.Groups[1].Users);
            Assert.Equal(3, configMgr.UserAccessManager.AllUsers.Count);

            WebPage page = NewPage(configMgr);
            web.DefaultPage = page;
            // With access control off, web.cfg holds no ACCode line.
            Assert.Equal("DefaultPage:Page1.html\nACEnabled:False\n", Written("web.cfg").Replace("\r", ""));
            web.AccessControlEnabled = true;
            web.AccessCode = "4321";
            Assert.Equal("DefaultPage:Page1.html\nACEnabled:True\nACCode:4321\n", Written("web.cfg").Replace("\r", ""));
            Assert.True(Sent(configMgr, WebControl.Action.Restart));
            // Setting AccessCode also stored it as the code of the user with ID 1.
            Assert.Equal("4321", Query("SELECT Code FROM User WHERE UserID = 1"));

            // Elements are written in their order; moved or deleted, the page is written again.
            WebLabel label = new WebLabel(configMgr, page, new Point(10, 10), 30, 100, "#000000", "#FFFFFF", "#000000");
            WebHorizontalSeparator line = new WebHorizontalSeparator(configMgr, page, new Point(10, 50), 100, "#000000");
            // Reads the page file afresh on each call, so every call reflects the most recent
            // rewrite.
            Func<bool> labelFirst = () => Written("Page1.html").IndexOf("setupWorkspaceLabel") < Written("Page1.html").IndexOf("setupSeparatorHorz");
            Assert.True(labelFirst());
            // Moving the label to the bottom puts the separator first, so the check turns false.
            label.MoveToBottom();
            Assert.False(labelFirst());
            // Moving the separator to the bottom puts the label first again.
            line.MoveToBottom();
            Assert.True(labelFirst());
            // The label is moved back before being deleted; the page must then be written without
            // it.
            label.MoveToTop();
            label.Delete();
            Assert.DoesNotContain("setupWorkspaceLabel", Written("Page1.html"));
            Assert.Equal(1L, Query("SELECT COUNT(*) FROM WebElement WHERE WebElementTypeID = 7"));

            // Switched off, the login page goes and the settings say so.
            web.AccessControlEnabled = false;
            Assert.DoesNotContain(web.WebPages, p => p.Name == "login");
            Assert.Equal("DefaultPage:Page1.html\nACEnabled:False\n", Written("web.cfg").Replace("\r", ""));
            configMgr.Close();
        }

        [Fact]
        public void AHalsControlPageHeldByAUserRewritesTheAccessSettings()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL2);
            // A default page gives web.cfg a DefaultPage line to compare against.
            configMgr.WebManager.DefaultPage = NewPage(configMgr);
            HAL hal = Assert.IsAssignableFrom<HAL>(configMgr.ConfiguredHost);
            string webCfg = Path.Combine(_content, "web.cfg");

            // A page no user holds leaves the settings alone.
            File.Delete(webCfg);
            // A control page no user holds: web.cfg must stay absent afterwards.
            hal.Pages.Add(new ControlPage());
            Assert.False(File.Exists(webCfg));

            ControlPage held = new ControlPage();
            // The configuration's only user takes the page before the HAL does, so adding it to
            // the HAL touches a page a user holds.
            configMgr.UserAccessManager.AllUsers.Single().Pages.Add(held);
            hal.Pages.Add(held);
            // Adding the page to hal.Pages also records the HAL in the page's Devices.
            Assert.Contains(hal, held.Devices);
            Assert.Equal("DefaultPage:Page1.html\nACEnabled:False\n", Written("web.cfg").Replace("\r", ""));
            Assert.True(Sent(configMgr, WebControl.Action.Restart));

            File.Delete(webCfg);
            // Removing the held page takes the HAL out of its Devices and rewrites web.cfg as
            // well.
            hal.Pages.Remove(held);
            Assert.DoesNotContain(hal, held.Devices);
            Assert.True(File.Exists(webCfg));
            configMgr.Close();
        }

        [Fact]
        public void ImagesPastTheLimitTakenNamesAndAMissingFolderAreHandled()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL2);
            WebManager web = configMgr.WebManager;

            // The total may not pass 15 MB: the image is refused before anything is stored.
            string small = Path.Combine(_folder, "a.gif");
            File.WriteAllBytes(small, new byte[10]);
            web.AddImage(small, WebContentType.GIF);
            string big = Path.Combine(_folder, "big.jpg");
            using (FileStream stream = File.Create(big))
            {
                // 10 bytes already stored plus MaxImageBytes - 9 comes to MaxImageBytes + 1,
                // exactly one byte past the limit.
                stream.SetLength(web.MaxImageBytes - 9);
            }
            Assert.Throws<ElsalixException>(() => web.AddImage(big, WebContentType.JPEG));
            // The refusal left both the running total and the image list as they were.
            Assert.Equal(10, web.TotalImageBytes);
            Assert.Equal(new[] { "a.gif" }, web.Images.Select(i => i.Name));
            Assert.Equal(1L, Query("SELECT COUNT(*) FROM WebContent WHERE WebContentType = " + (int)WebContentType.GIF));
            // The same file again gets a name of its own.
            web.AddImage(small, WebContentType.GIF);
            // The same source file added a second time is stored under a new name, a_1.gif.
            Assert.Equal(new[] { "a.gif", "a_1.gif" }, web.Images.Select(i => i.Name));

            // A name that is taken is made unique.
            WebPage first = NewPage(configMgr);
            WebPage second = NewPage(configMgr);
            first.Name = "Main";
            // "main" differs from "Main" only in case, and the test expects it to be renamed to
            // main2 and written under that name.
            second.Name = "main";
            Assert.Equal("main2", second.Name);
            Assert.True(File.Exists(Path.Combine(_content, "main2.html")));

            // Without the local web content folder, the change is refused.
            Directory.Delete(_content, true);
            // The exception's message names the missing folder.
            ElsalixException missing = Assert.Throws<ElsalixException>(() => web.DefaultPage = first);
            Assert.Contains("Web content directory does not exist", missing.Message);
            // The change the exception cut short left its message group open.
            MessageBuilder.SendMessage(configMgr, true);
            configMgr.Close();
        }

        [Fact]
        public void ALinkReadFromTheFileGoesWithItsTargetPage()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL2);
            WebPage main = NewPage(configMgr);
            main.Name = "MainStage";
            WebPage back = NewPage(configMgr);
            back.Name = "Backstage";
            // A page is deleted only while two others stay.
            NewPage(configMgr);
            new WebLink(configMgr, main, back, new Point(10, 10), 30, 100, "#000000");
            configMgr.Close();

            ConfigManager loaded = ConfigManager.Open(_file);
            WebPage loadedMain = loaded.WebManager.WebPages.Single(p => p.Name == "MainStage");
            // The link was read back from the file, and deleting its target page must still remove
            // it from Main's elements, from MainStage.html and from the WebElement table.
            loaded.WebManager.WebPages.Single(p => p.Name == "Backstage").Delete();
            Assert.Empty(loadedMain.WebElements.OfType<WebLink>());
            Assert.DoesNotContain("'Backstage.html'", Written("MainStage.html"));
            Assert.Equal(0L, Query("SELECT COUNT(*) FROM WebElement WHERE WebElementTypeID = " + (int)WebElementType.Link));

            // A link given another target goes with that page.
            WebPage target = NewPage(loaded);
            // Created with one new page as target and then pointed at another, so the deletion
            // below shows the link follows its current target.
            WebLink link = new WebLink(loaded, loadedMain, NewPage(loaded), new Point(10, 10), 30, 100, "#000000");
            link.TargetPage = target;
            target.Delete();
            Assert.Empty(loadedMain.WebElements.OfType<WebLink>());
            loaded.Close();
        }

        [Fact]
        public void ANewElementComesBackLastAfterTheOthersWereReordered()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL2);
            WebPage page = NewPage(configMgr);
            WebLabel first = new WebLabel(configMgr, page, new Point(10, 10), 30, 100, "#000000", "#FFFFFF", "#000000");
            new WebLabel(configMgr, page, new Point(10, 50), 30, 100, "#000000", "#FFFFFF", "#000000");
            // Reordering before the separator is added; after reopening, the separator must still
            // come last.
            first.MoveToBottom();
            new WebHorizontalSeparator(configMgr, page, new Point(10, 90), 100, "#000000");
            configMgr.Close();

            ConfigManager loaded = ConfigManager.Open(_file);
            Assert.Equal(new[] { typeof(WebLabel), typeof(WebLabel), typeof(WebHorizontalSeparator) },
                loaded.WebManager.WebPages.Single(p => p.Name == page.Name).WebElements.Select(e => e.GetType()));
            loaded.Close();
        }
    }
}
