/*
 * Runs the edit cycle on open sets: AddNew or Edit starts a change, SetValue fills fields by name
 * or index, and Update writes the change while CancelUpdate drops it. Each test reads the table
 * back through Server.Records, whose rows are the field values joined by '|'.
 */
using TPI;
using Xunit;

namespace TpiClientWrapper.Tests
{
    public class EditTests
    {
        [Fact]
        public void AddsEditsAndDeletesRecords()
        {
            Client client = Server.Connect(Server.Books, "INSERT INTO book VALUES ('Dune', 1965)");
            RecordSet recordSet = Server.Open(client, "SELECT * FROM book");

            Assert.True(recordSet.AddNew());
            Assert.True(recordSet.SetValue("title", "三体"));
            Assert.True(recordSet.SetValue(1, "2008"));
            Assert.True(recordSet.Update());
            // After Update the added record is current and counted: one seeded row plus one added
            // gives 2.
            Assert.Equal(2, recordSet.GetCount());
            Assert.Equal("三体", recordSet.GetValue("title"));

            // Only the title is set here; the Edit below writes 1961 into this same record, which
            // is still current after Update.
            Assert.True(recordSet.AddNew());
            Assert.True(recordSet.SetValue(0, "Solaris"));
            Assert.True(recordSet.Update());

            Assert.True(recordSet.Edit());
            Assert.True(recordSet.SetValue("year", "1961"));
            Assert.True(recordSet.Update());
            Assert.Equal("1961", recordSet.GetValue("year"));

            Assert.True(recordSet.MoveFirst());
            // Deleting Dune, the first record, leaves 2 records and makes 三体 current.
            Assert.True(recordSet.Delete());
            Assert.Equal(2, recordSet.GetCount());
            Assert.Equal("三体", recordSet.GetValue("title"));

            Assert.Equal(new[] { "三体|2008", "Solaris|1961" }, Server.Records(client, "SELECT * FROM book"));
        }

        [Fact]
        public void CancelUpdateLeavesTheTableAsItWas()
        {
            Client client = Server.Connect(Server.Books, "INSERT INTO book VALUES ('Dune', 1965)");
            RecordSet recordSet = Server.Open(client, "SELECT * FROM book");

            recordSet.AddNew();
            recordSet.SetValue("title", "Solaris");
            Assert.True(recordSet.CancelUpdate());
            recordSet.Edit();
            recordSet.SetValue("year", "2000");
            Assert.True(recordSet.CancelUpdate());

            // Both changes were cancelled, so there is nothing for Update to write.
            Assert.False(recordSet.Update());
            Assert.Equal(new[] { "Dune|1965" }, Server.Records(client, "SELECT * FROM book"));
        }

        [Fact]
        public void EditingNeedsAnEditAKnownFieldAndARecord()
        {
            Client client = Server.Connect(Server.Books, "INSERT INTO book VALUES ('Dune', 1965)");
            RecordSet recordSet = Server.Open(client, "SELECT * FROM book");

            // SetValue before any AddNew or Edit is refused.
            Assert.False(recordSet.SetValue("title", "Solaris"));
            Assert.True(client.LastErrorCode < 0);
            Assert.False(recordSet.Update());

            recordSet.Edit();
            // An unknown name and index 2, one past the two fields, are both refused, while the
            // known field is accepted.
            Assert.False(recordSet.SetValue("author", "Lem"));
            Assert.False(recordSet.SetValue(2, "Lem"));
            Assert.True(recordSet.SetValue("year", "2000"));
            // Moving off the only record leaves no record for the pending edit.
            recordSet.MoveNext();
            Assert.False(recordSet.Update());
        }

        [Fact]
        public void LockedSetRefusesChangesUntilUnlocked()
        {
            Client client = Server.Connect(Server.Books, "INSERT INTO book VALUES ('Dune', 1965)");
            RecordSet recordSet = Server.Open(client, "SELECT * FROM book");

            // While the set is locked, AddNew, Edit and Delete are all refused.
            Assert.True(recordSet.Lock(true));
            Assert.False(recordSet.AddNew());
            Assert.False(recordSet.Edit());
            Assert.False(recordSet.Delete());

            Assert.True(recordSet.Lock(false));
            Assert.True(recordSet.Edit());
            // The Edit is cancelled before Delete removes the only row.
            Assert.True(recordSet.CancelUpdate());
            Assert.True(recordSet.Delete());
            Assert.Empty(Server.Records(client, "SELECT * FROM book"));
        }

        [Fact]
        public void UpdateFollowsTheRecordItWrites()
        {
            Client client = Server.Connect("CREATE TABLE item (id INTEGER PRIMARY KEY, name TEXT)", "INSERT INTO item VALUES (1, 'a'), (2, 'b')");
            RecordSet recordSet = Server.Open(client, "SELECT * FROM item");

            // Changing the key from 1 to 7 keeps the set on the same record, so both fields read
            // back from it.
            Assert.True(recordSet.Edit());
            Assert.True(recordSet.SetValue("id", "7"));
            Assert.True(recordSet.Update());
            Assert.Equal("7", recordSet.GetValue("id"));
            Assert.Equal("a", recordSet.GetValue("name"));

            // An edit is not written to the record moved to after it began.
            Assert.True(recordSet.Edit());
            Assert.True(recordSet.SetValue("name", "x"));
            Assert.True(recordSet.MoveNext());
            Assert.False(recordSet.Update());
            Assert.Equal("b", recordSet.GetValue("name"));

            // The record is gone from the table once another set deletes it.
            RecordSet other = Server.Open(client, "SELECT * FROM item WHERE id = 2");
            // other deletes id 2, the same record recordSet is on.
            Assert.True(other.Delete());
            Assert.True(recordSet.Edit());
            Assert.True(recordSet.SetValue("name", "c"));
            // Update fails because its row is gone, and the set still reads b.
            Assert.False(recordSet.Update());
            Assert.Equal("b", recordSet.GetValue("name"));
            // Only the renamed first row is left.
            Assert.Equal(new[] { "7|a" }, Server.Records(client, "SELECT * FROM item"));
        }
    }
}
