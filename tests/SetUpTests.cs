/*
 * Checks what registering the always view and connecting set up. These are the static
 * Helper.AlwaysView reference, the menu state items before and after connecting, and the mirroring
 * of TAG into the private tag name. Connection is switched through the "&&private&&Connect" item,
 * and the tests observe the menu states and IsConnected as they change.
 */
using DRAVEVIO.DTM500.Library;
using LLTHART;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The frame registers AlwaysView at the applet item manager and connects.
    /// </summary>
    public class SetUpTests
    {
        [Fact]
        public void RegistrationSetsUpMenusItemsResponseCodesAndRecords()
        {
            // Even without a connection, registration fills the menu state items and publishes the
            // view through Helper.AlwaysView.
            using (Dtm dtm = new Dtm(connect: false))
            {
                Assert.Same(dtm.View, Helper.AlwaysView);
                Assert.Equal("1", dtm.Get("&&Menu_State&&Disconnect"));
                Assert.Equal("3", dtm.Get("&&Menu_State&&Identification"));
                Assert.Equal("2", dtm.Get("&&Menu_State&&EasySetupDeviceType"));
                Assert.False(dtm.Always.IsConnected);
            }
        }

        [Fact]
        public void ConnectRegistersSequencesAndEnablesTheConnectionMenus()
        {
            using (Dtm dtm = new Dtm())
            {
                Assert.True(dtm.Always.IsConnected);
                Assert.True(dtm.Always.IsCommunicationSet());
                Assert.Equal("3", dtm.Get("&&Menu_State&&Disconnect"));

                // Setting Connect to 0 disconnects and returns the Disconnect menu to its
                // unconnected state "1".
                dtm.Set("&&private&&Connect", "0");
                Assert.False(dtm.Always.IsConnected);
                Assert.Equal("1", dtm.Get("&&Menu_State&&Disconnect"));
            }
        }

        [Fact]
        public void TagChangeIsMirroredIntoThePrivateTagName()
        {
            using (Dtm dtm = new Dtm())
            {
                // Any TAG change is copied into the private tag name item.
                dtm.Set("TAG", "NEW-TAG");
                Assert.Equal("NEW-TAG", dtm.Get("&&private_PM&&TagName"));
            }
        }

    }
}
