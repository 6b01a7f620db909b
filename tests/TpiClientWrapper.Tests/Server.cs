using System;
using System.IO;
using TPI;
using Xunit;

// The stand-in reads TPI_DATABASE from the process environment, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TpiClientWrapper.Tests
{
    internal static class Server
    {
        // Each run's database files, removed by the next run.
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "TpiClientWrapper.Tests");

        static Server()
        {
            // Runs once per process, before any test connects, so only this run's files are in the
            // folder.
            if (Directory.Exists(Folder))
            {
                Directory.Delete(Folder, true);
            }
            Directory.CreateDirectory(Folder);
        }

        // Connects a new client to a database file of its own, after running the given SQL on it.
        public static Client Connect(params string[] sql)
        {
            string path = Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".db");
            // Set before client.Connect, which reads it; a fresh GUID name gives each test an
            // empty database.
            Environment.SetEnvironmentVariable("TPI_DATABASE", path);
            Client client = new Client();
            Assert.True(client.Connect());
            foreach (string statement in sql)
            {
                // Each statement runs as a record set that is closed at once, so it holds none of
                // the client's slots.
                Assert.True(Open(client, statement).Close());
            }
            return client;
        }

        public static RecordSet Open(Client client, string sql)
        {
            RecordSet recordSet = new RecordSet(-1);
            // The error code goes into the failure message to show why Open failed.
            Assert.True(recordSet.Open(sql, client), "open failed: " + client.LastErrorCode);
            return recordSet;
        }

        // Each record of the SQL's result as its values joined by '|'.
        public static string[] Records(Client client, string sql)
        {
            RecordSet recordSet = Open(client, sql);
            var records = new System.Collections.Generic.List<string>();
            // The loop stops at EOF, so an empty result gives an empty array.
            for (; !recordSet.IsEOF(); recordSet.MoveNext())
            {
                var values = new string[recordSet.GetFieldCount()];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = recordSet.GetValue(i);
                }
                records.Add(string.Join("|", values));
            }
            recordSet.Close();
            return records.ToArray();
        }

        public const string Books = "CREATE TABLE book (title VARCHAR(80), year INT)";
        public const string ThreeBooks = "INSERT INTO book VALUES ('Dune', 1965), ('三体', 2008), ('Solaris', 1961)";
    }
}
