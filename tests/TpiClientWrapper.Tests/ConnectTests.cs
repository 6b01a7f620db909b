/*
 * Checks the catalogue counts of a connected Client, and checks that after a failed Connect every
 * call on the Client gives its failure value.
 */
using TPI;
using Xunit;

namespace TpiClientWrapper.Tests
{
    public class ConnectTests
    {
        [Fact]
        public void ConnectsAndCountsTheCatalogue()
        {
            Client client = Server.Connect(Server.Books, "CREATE TABLE author (name TEXT)", "CREATE VIEW old AS SELECT * FROM book WHERE year < 1970");

            Assert.True(client.IsConnected());
            // book and author are counted as tables, while the view is counted separately by
            // GetViewCount.
            Assert.Equal(2, client.GetTableCount());
            Assert.Equal(1, client.GetViewCount());
            Assert.True(client.RefreshTable());
            Assert.Equal(2, client.USP_GetTableCount(0));

            // A table created through a record set is counted the next time, without a
            // RefreshTable first.
            Server.Open(client, "CREATE TABLE sqlite1 (a)").Close();
            Assert.Equal(3, client.GetTableCount());
        }

        [Fact]
        public void FailedConnectLeavesTheClientUnconnected()
        {
            Client elsewhere = new Client();
            Assert.False(elsewhere.Connect("tpi.invalid", "DBOWN", ""));
            Assert.False(elsewhere.IsConnected());
            Assert.True(elsewhere.LastErrorCode < 0);

            Client noUser = new Client();
            Assert.False(noUser.Connect("", ""));
            Assert.False(noUser.IsConnected());
            Assert.True(noUser.LastErrorCode < 0);

            // With no connection each call fails: -1 for the count, false for the refresh and null
            // for the open.
            Assert.Equal(-1, noUser.GetTableCount());
            Assert.False(noUser.RefreshTable());
            Assert.Null(noUser.OpenRecordSet("SELECT 1"));
        }
    }
}
