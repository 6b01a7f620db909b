/*
 * Checks the full-text helpers on a two-row article table: hit-word marks, relevance, cache field
 * lists, paging with SetRecordCount against the VQ counts of the whole result, and query
 * validation after a drop.
 */
using TPI;
using Xunit;

namespace TpiClientWrapper.Tests
{
    public class SearchTests
    {
        private const string Articles = "CREATE TABLE article (title TEXT, body TEXT)";
        /// <summary>
        /// The first row has 数据 once in its title and twice in its body, and only that row matches
        /// the LIKE below.
        /// </summary>
        private const string TwoArticles = "INSERT INTO article VALUES ('数据库', '全文数据库与数据'), ('Dune', 'sand and spice')";

        [Fact]
        public void MarksAndCountsTheSearchWords()
        {
            Client client = Server.Connect(Articles, TwoArticles);
            RecordSet recordSet = Server.Open(client, "SELECT * FROM article WHERE body LIKE '%数据%'");

            // 3 is the number of 数据 hits in the matching row: one in the title and two in the
            // body.
            Assert.Equal(3, recordSet.GetRecordRelevant());
            Assert.True(recordSet.SetHitWordMarkFlag("<b>", "</b>"));
            Assert.Equal("全文<b>数据</b>库与<b>数据</b>", recordSet.GetValue("body"));
            // The title is marked too, though the WHERE tests only body, and marking leaves the
            // relevance at 3.
            Assert.Equal("<b>数据</b>库", recordSet.GetValue(0));
            Assert.Equal(3, recordSet.GetRecordRelevant());
        }

        [Fact]
        public void ValueLengthFollowsTheMarks()
        {
            Client client = Server.Connect(Articles, TwoArticles);
            RecordSet recordSet = Server.Open(client, "SELECT * FROM article WHERE title = 'Dune' OR body LIKE 'sand%'");

            // 'sand and spice' is 14 bytes; once [ and ] go around sand it is 16, so the length
            // follows the marked text.
            Assert.Equal(14, recordSet.GetValueLen("body"));
            recordSet.SetHitWordMarkFlag("[", "]");
            Assert.Equal("[sand] and spice", recordSet.GetValue("body"));
            Assert.Equal(16, recordSet.GetValueLen("body"));
            // Title Dune is marked as well because the WHERE tests it: 4 + 2 = 6.
            Assert.Equal(6, recordSet.GetValueLen(0));
        }

        [Fact]
        public void CacheFieldsMustBeFieldsOfTheSet()
        {
            Client client = Server.Connect(Articles, TwoArticles);
            RecordSet recordSet = Server.Open(client, "SELECT * FROM article");

            Assert.True(recordSet.SetCacheFields("title,body"));
            Assert.False(recordSet.SetCacheFields("title,author"));
            Assert.True(client.LastErrorCode < 0);
        }

        [Fact]
        public void CutsPagesAndCountsTheWholeResult()
        {
            Client client = Server.Connect(Server.Books, Server.ThreeBooks);
            RecordSet recordSet = Server.Open(client, "SELECT * FROM book");

            // IsEndPage gives 1 while all 3 rows fit. SetRecordCount(2) cuts the set to 2 and
            // turns IsEndPage to 0, while the VQ count keeps the whole result of 3 and the VQ
            // maximum is the cap of 2.
            Assert.Equal(1, recordSet.IsEndPage());
            Assert.Equal(2, recordSet.SetRecordCount(2));
            Assert.Equal(2, recordSet.GetCount());
            Assert.Equal(0, recordSet.IsEndPage());
            Assert.Equal(3, recordSet.GetVQRecordCount());
            Assert.Equal(2, recordSet.GetVQMaxRecordCount());

            Server.Open(client, "INSERT INTO book VALUES ('Ubik', 1969)").Close();
            // After a fourth book is inserted, the refresh returns the new whole count of 4, while
            // the set itself stays at 2.
            Assert.Equal(4, recordSet.RefreshVQDataSet());
            Assert.Equal(4, recordSet.GetVQRecordCount());
            Assert.Equal(2, recordSet.GetCount());
        }

        [Fact]
        public void CountByNameIsZeroForAnotherTable()
        {
            Client client = Server.Connect(Server.Books, Server.ThreeBooks);
            RecordSet recordSet = Server.Open(client, "SELECT * FROM book");

            Assert.Equal(3, recordSet.GetVQRecordCountByName("book"));
            // author is not a table of this query, so its count is 0.
            Assert.Equal(0, recordSet.GetVQRecordCountByName("author"));
        }

        [Fact]
        public void ValidateQueryFailsOnceTheTableIsDropped()
        {
            Client client = Server.Connect(Server.Books, Server.ThreeBooks);
            RecordSet recordSet = Server.Open(client, "SELECT * FROM book");

            Assert.Equal(0, recordSet.ValidateQuery());
            Server.Open(client, "DROP TABLE book").Close();
            // The query validates as 0 while book exists and gives a negative result once book is
            // dropped under the open set.
            Assert.True(recordSet.ValidateQuery() < 0);
        }
    }
}
