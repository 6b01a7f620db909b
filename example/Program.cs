/*
 * Opens a record set for the SQL in the first argument through a Connect call with no arguments,
 * then prints the record count and every field of every record as name=value. It exits with 1
 * after printing the usage line or the last error code of whichever step failed.
 */
using System;
using TPI;

// Runs the SQL given as the argument on the TPI server at 127.0.0.1 and prints what it gives.
class Program
{
    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("usage: Example.exe SQL");
            return 1;
        }
        Client client = new Client();
        if (!client.Connect())
        {
            Console.WriteLine("connect failed: " + client.LastErrorCode);
            return 1;
        }
        RecordSet recordSet = new RecordSet(-1);
        if (!recordSet.Open(args[0], client))
        {
            Console.WriteLine("open failed: " + client.LastErrorCode);
            return 1;
        }
        Console.WriteLine(recordSet.GetCount() + " records");
        // MoveNext's result is ignored, so the loop ends only through IsEOF.
        for (; !recordSet.IsEOF(); recordSet.MoveNext())
        {
            for (int i = 0; i < recordSet.GetFieldCount(); i++)
            {
                Console.WriteLine(recordSet.GetFieldName(i) + "=" + recordSet.GetValue(i));
            }
        }
        recordSet.Close();
        return 0;
    }
}
