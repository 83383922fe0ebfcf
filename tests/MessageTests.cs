/*
 * ToBytes writes one message with protobuf-net into a MemoryStream and FromBytes reads it back, so
 * each test can compare what went in with what came out. The first test fills nested messages,
 * enums, repeated fields and optional fields in a discovery message and a web message, checks
 * every value after reading, and then requires that writing the read-back object again gives the
 * very same bytes. The second test checks that the Specified flags tell a field set to its default
 * apart from a field never set.
 */
using System.IO;
using Elsalix.common.messages.discovery;
using Elsalix.common.messages.web;
using ProtoBuf;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// The protobuf contracts of 006 (web) and 007 (discovery) written to bytes with protobuf-net
    /// and read back.
    /// </summary>
    public class MessageTests
    {
        private static byte[] ToBytes<T>(T message)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Serializer.Serialize(stream, message);
                // ToArray copies only the bytes written, not the stream's whole internal buffer.
                return stream.ToArray();
            }
        }

        private static T FromBytes<T>(byte[] bytes)
        {
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                // protobuf-net reads to the end of the stream here, so the bytes must hold exactly
                // one message with no length prefix.
                return Serializer.Deserialize<T>(stream);
            }
        }

        [Fact]
        public void DiscoveryAndWebMessagesSurviveARoundTrip()
        {
            HostRecord record = new HostRecord
            {
                mac = "00:1b:c5:00:00:2a",
                hostModel = -3,
                version = new Elsalix.common.messages.discovery.Version { major = 2, minor = 5, revision = 1, build = 4711 },
                displayName = "HAL 1",
                llAddress = "169.254.10.20",
                connectState = ConnectState.NotConnected,
                healthStatus = 0xDEADBEEF,
                dhcpEnabled = true,
            };
            // Repeated fields are collections on the object and are filled with Add.
            record.staticAddresses.Add("192.168.1.50");
            HostDiscoveryMessage discovery = new HostDiscoveryMessage
            {
                messageType = HostDiscoveryMessage.MessageType.HostRecord,
                hostRecord = record,
                refId = 42,
            };

            byte[] discoveryBytes = ToBytes(discovery);
            HostDiscoveryMessage discoveryBack = FromBytes<HostDiscoveryMessage>(discoveryBytes);

            Assert.Equal(HostDiscoveryMessage.MessageType.HostRecord, discoveryBack.messageType);
            Assert.Equal(42u, discoveryBack.refId);
            // Optional sub-messages that were never set must still be null after reading.
            Assert.Null(discoveryBack.broadcastAnnouncement);
            Assert.Null(discoveryBack.setClockSynch);
            HostRecord recordBack = discoveryBack.hostRecord;
            Assert.Equal("00:1b:c5:00:00:2a", recordBack.mac);
            Assert.Equal(-3, recordBack.hostModel);
            Assert.Equal(new uint[] { 2, 5, 1, 4711 },
                new[] { recordBack.version.major, recordBack.version.minor, recordBack.version.revision, recordBack.version.build });
            Assert.Equal("HAL 1", recordBack.displayName);
            Assert.Equal("169.254.10.20", recordBack.llAddress);
            Assert.Equal(new[] { "192.168.1.50" }, recordBack.staticAddresses);
            Assert.Equal(ConnectState.NotConnected, recordBack.connectState);
            Assert.Equal(0xDEADBEEF, recordBack.healthStatus);
            Assert.True(recordBack.dhcpEnabled);
            // hostName was never assigned, so its flag must stay false after the round trip.
            Assert.False(recordBack.hostNameSpecified);
            // Equal bytes after a second write show that reading neither lost nor added a field,
            // including the unset optional ones.
            Assert.Equal(discoveryBytes, ToBytes(discoveryBack));

            Page.Element element = new Page.Element { elementId = 7, elementTypeId = 3 };
            element.properties.Add(new Page.Element.Property { propertyId = 1, propertyTypeId = 2, data = "on" });
            Page page = new Page { action = Page.Action.Update, pageId = 10, name = "Lobby" };
            page.userGroupIds.Add(5);
            page.userIds.Add(9);
            page.elements.Add(element);
            UserGroup group = new UserGroup { action = UserGroup.Action.Update, userGroupId = 5, name = "Staff" };
            group.userIds.Add(9);
            User user = new User { action = User.Action.Delete, userId = 9, code = "1234" };
            // name is a repeated string; the two parts must come back in the same order.
            user.name.Add("Ada");
            user.name.Add("Lovelace");
            WebMessage web = new WebMessage { webServer = new WebServer { acEnabled = true, defaultPageId = 10 } };
            web.pages.Add(page);
            web.userGroups.Add(group);
            web.users.Add(user);

            byte[] webBytes = ToBytes(web);
            WebMessage webBack = FromBytes<WebMessage>(webBytes);

            Assert.True(webBack.webServer.acEnabled);
            Assert.Equal(10u, webBack.webServer.defaultPageId);
            Page pageBack = Assert.Single(webBack.pages);
            Assert.Equal(Page.Action.Update, pageBack.action);
            Assert.Equal(10u, pageBack.pageId);
            Assert.Equal("Lobby", pageBack.name);
            // Assert.Equal compares the repeated field element by element in order, so the list
            // must hold exactly the one id.
            Assert.Equal(new uint[] { 5 }, pageBack.userGroupIds);
            Assert.Equal(new uint[] { 9 }, pageBack.userIds);
            Page.Element elementBack = Assert.Single(pageBack.elements);
            Assert.Equal(7u, elementBack.elementId);
            Assert.Equal(3u, elementBack.elementTypeId);
            Page.Element.Property propertyBack = Assert.Single(elementBack.properties);
            Assert.Equal(1u, propertyBack.propertyId);
            Assert.Equal(2u, propertyBack.propertyTypeId);
            Assert.Equal("on", propertyBack.data);
            UserGroup groupBack = Assert.Single(webBack.userGroups);
            Assert.Equal(UserGroup.Action.Update, groupBack.action);
            Assert.Equal(5u, groupBack.userGroupId);
            Assert.Equal("Staff", groupBack.name);
            Assert.Equal(new uint[] { 9 }, groupBack.userIds);
            User userBack = Assert.Single(webBack.users);
            Assert.Equal(User.Action.Delete, userBack.action);
            Assert.Equal(9u, userBack.userId);
            Assert.Equal(new[] { "Ada", "Lovelace" }, userBack.name);
            Assert.Equal("1234", userBack.code);
            // As with the discovery message, a second write must give the very same bytes.
            Assert.Equal(webBytes, ToBytes(webBack));
        }

        [Fact]
        public void UnsetOptionalFieldsStayUnsetAndDefaultsStaySet()
        {
            HostRecord record = new HostRecord
            {
                mac = "00:1b:c5:00:00:2a",
                version = new Elsalix.common.messages.discovery.Version(),
                dhcpEnabled = false,
            };
            HostDiscoveryMessage discovery = new HostDiscoveryMessage
            {
                messageType = HostDiscoveryMessage.MessageType.HostRecord,
                hostRecord = record,
            };
            // defaultPageId is likewise set explicitly to its default of 0, while acEnabled is
            // left unset.
            WebMessage web = new WebMessage { webServer = new WebServer { defaultPageId = 0 } };

            HostRecord recordBack = FromBytes<HostDiscoveryMessage>(ToBytes(discovery)).hostRecord;
            WebServer serverBack = FromBytes<WebMessage>(ToBytes(web)).webServer;

            // dhcpEnabled was assigned false and so is written and comes back as set, whereas
            // connectState was never assigned: its flag is false, yet its getter still gives the
            // default NotConnected.
            Assert.True(recordBack.dhcpEnabledSpecified);
            Assert.False(recordBack.connectStateSpecified);
            Assert.Equal(ConnectState.NotConnected, recordBack.connectState);
            // The same holds on the web side: the explicit 0 survives as set, and the untouched
            // acEnabled does not.
            Assert.True(serverBack.defaultPageIdSpecified);
            Assert.False(serverBack.acEnabledSpecified);
        }
    }
}
