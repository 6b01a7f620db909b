/*
 * Covers one Client's record sets: opening and closing, calls on a closed set, the 512-slot limit,
 * cursor moves and their ends, and field names, values, byte lengths and declared types. Most
 * tests seed the book table with Server.Books and Server.ThreeBooks, whose three titles sorted by
 * year are Solaris, Dune and 三体.
 */
using TPI;
using Xunit;

namespace TpiClientWrapper.Tests
{
    public class RecordSetTests
    {
        [Fact]
        public void OpensCountsAndClosesARecordSet()
        {
            Client client = Server.Connect(Server.Books, Server.ThreeBooks);

            RecordSet recordSet = Server.Open(client, "SELECT * FROM book");
            Assert.False(recordSet.IsClosed());
            Assert.Equal(3, recordSet.GetCount());
            // GetQuerySql gives back the SQL the set was opened with.
            Assert.Equal("SELECT * FROM book", recordSet.GetQuerySql());
            Assert.True(recordSet.Close());
            Assert.True(recordSet.IsClosed());

            // OpenRecordSet sets Connection to the client, and only one of the three books is
            // after 2000.
            RecordSet other = client.OpenRecordSet("SELECT * FROM book WHERE year > 2000");
            Assert.Same(client, other.Connection);
            Assert.Equal(1, other.GetCount());
        }

        [Fact]
        public void BadSqlFailsToOpen()
        {
            Client client = Server.Connect();

            // A missing table makes Open return false with a negative LastErrorCode.
            Assert.False(new RecordSet(-1).Open("SELECT * FROM nowhere", client));
            Assert.True(client.LastErrorCode < 0);
        }

        [Fact]
        public void ClosedSetRefusesItsCalls()
        {
            Client client = Server.Connect(Server.Books, Server.ThreeBooks);
            RecordSet recordSet = Server.Open(client, "SELECT * FROM book");
            recordSet.Close();

            // Handler is already -1, so each call gives its failure value: false, -1 or null.
            Assert.False(recordSet.Close());
            Assert.Equal(-1, recordSet.GetCount());
            Assert.False(recordSet.MoveNext());
            Assert.Null(recordSet.GetValue(0));
            Assert.Null(recordSet.GetQuerySql());

            // A read loop ends on a closed or never opened set.
            Assert.True(recordSet.IsEOF());
            Assert.True(recordSet.IsBOF());
            Assert.True(new RecordSet(-1).IsEOF());
            Assert.True(new RecordSet(-1).IsBOF());
        }

        [Fact]
        public void SlotsRunOutAtFiveHundredTwelveAndComeBackOnClose()
        {
            Client client = Server.Connect();
            RecordSet first = client.OpenRecordSet("SELECT 1");
            // first holds one slot and this loop takes 511 more, so all 512 are in use.
            for (int i = 1; i < 512; i++)
            {
                Assert.NotNull(client.OpenRecordSet("SELECT 1"));
            }

            // The 513th open gets null and -1, and closing first frees a slot for the next open.
            Assert.Null(client.OpenRecordSet("SELECT 1"));
            Assert.True(client.LastErrorCode < 0);
            first.Close();
            Assert.NotNull(client.OpenRecordSet("SELECT 1"));
        }

        [Fact]
        public void MovesThroughTheRecords()
        {
            Client client = Server.Connect(Server.Books, Server.ThreeBooks);
            RecordSet recordSet = Server.Open(client, "SELECT title FROM book ORDER BY year");

            // Rows come in year order, so Solaris is first.
            Assert.Equal("Solaris", recordSet.GetValue(0));
            Assert.True(recordSet.MoveNext());
            Assert.Equal("Dune", recordSet.GetValue(0));
            Assert.True(recordSet.MoveLast());
            Assert.Equal("三体", recordSet.GetValue(0));
            Assert.True(recordSet.MovePrev());
            Assert.Equal("Dune", recordSet.GetValue(0));
            // Move takes a zero-based position, not a step. From Dune at position 1, a step of 2
            // would pass the last record, yet Move(2) lands on 三体 at position 2.
            Assert.True(recordSet.Move(2));
            Assert.Equal("三体", recordSet.GetValue(0));
            Assert.True(recordSet.MoveFirst());
            Assert.Equal("Solaris", recordSet.GetValue(0));
        }

        [Fact]
        public void MovingPastEitherEndGivesEofOrBof()
        {
            Client client = Server.Connect(Server.Books, Server.ThreeBooks);
            RecordSet recordSet = Server.Open(client, "SELECT * FROM book");

            Assert.False(recordSet.IsBOF());
            // MovePrev from the first record fails and leaves the set before it, where no value
            // can be read.
            Assert.False(recordSet.MovePrev());
            Assert.True(recordSet.IsBOF());
            Assert.Null(recordSet.GetValue(0));

            recordSet.MoveLast();
            Assert.False(recordSet.IsEOF());
            Assert.False(recordSet.MoveNext());
            Assert.True(recordSet.IsEOF());
            // Position 3 is past the last of three records, which run from 0 to 2.
            Assert.False(recordSet.Move(3));
        }

        [Fact]
        public void ReadsFieldsAndValues()
        {
            Client client = Server.Connect(Server.Books, Server.ThreeBooks);
            RecordSet recordSet = Server.Open(client, "SELECT * FROM book WHERE year = 1965");

            Assert.Equal(2, recordSet.GetFieldCount());
            Assert.Equal("title", recordSet.GetFieldName(0));
            Assert.Equal("year", recordSet.GetFieldName(1));
            // Index 2 is one past the two fields.
            Assert.Null(recordSet.GetFieldName(2));
            Assert.Equal("Dune", recordSet.GetValue("title"));
            Assert.Equal("1965", recordSet.GetValue(1));
            // "1965" is 4 bytes.
            Assert.Equal(4, recordSet.GetValueLen("year"));
            Assert.Null(recordSet.GetValue("nothing"));
        }

        [Fact]
        public void NonAsciiValuesRoundTripByNameAndIndex()
        {
            Client client = Server.Connect(Server.Books, Server.ThreeBooks);
            RecordSet recordSet = Server.Open(client, "SELECT title FROM book WHERE year = 2008");

            Assert.Equal("三体", recordSet.GetValue("title"));
            Assert.Equal("三体", recordSet.GetValue(0));
            // Lengths count bytes of the stored value, so the two characters of 三体 come to 6.
            Assert.Equal(6, recordSet.GetValueLen("title"));
            Assert.Equal(6, recordSet.GetValueLen(0));
        }

        [Fact]
        public void DeclaredTypesGiveTheirFieldDataType()
        {
            // Declared types map by name: REAL, FLOAT and NUM go to FIELD_NUM, BLOB goes to
            // FIELD_SOB, and an unknown type or no type goes to FIELD_STRING.
            Client client = Server.Connect("CREATE TABLE t (a CHAR(4), b VARCHAR(9), c INT, d INTEGER, e DATE, f TIME, g REAL, h FLOAT, i NUM, j TEXT, k BLOB, l WHATEVER, m)");
            RecordSet recordSet = Server.Open(client, "SELECT * FROM t");

            FieldDataType[] expected =
            {
                FieldDataType.FIELD_CHAR, FieldDataType.FIELD_VCHAR, FieldDataType.FIELD_INTEGER, FieldDataType.FIELD_INTEGER,
                FieldDataType.FIELD_DATE, FieldDataType.FIELD_TIME, FieldDataType.FIELD_NUM, FieldDataType.FIELD_NUM,
                FieldDataType.FIELD_NUM, FieldDataType.FIELD_TEXT, FieldDataType.FIELD_SOB, FieldDataType.FIELD_STRING,
                FieldDataType.FIELD_STRING
            };
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i], recordSet.GetFieldDataType(i));
            }
            // Index 13 is past the 13 columns a to m.
            Assert.Equal(FieldDataType.FIELD_UNKNOWN, recordSet.GetFieldDataType(expected.Length));
        }
    }
}
