// Stand-in for the H2 database engine and the java.sql interfaces that H2Connector reads it
// through. No .NET build of H2 is served, so this stand-in opens no database: getConnection
// always refuses, and H2Connector reports that as it reports any database it can't open.
using System;

namespace java.sql
{
    public interface Connection
    {
        PreparedStatement prepareStatement(string sql, int flags);

        void close();
    }

    public interface PreparedStatement
    {
        ResultSet executeQuery();

        void setInt(int index, int value);

        void close();
    }

    public interface ResultSet
    {
        bool next();

        int getInt(string column);

        double getDouble(string column);

        string getString(string column);

        Timestamp getTimestamp(string column);

        void close();
    }

    public class Timestamp
    {
        private readonly long time;

        public Timestamp(long time)
        {
            this.time = time;
        }

        /// <summary>
        /// Milliseconds since 1970-01-01 UTC.
        /// </summary>
        public long getTime()
        {
            return time;
        }
    }

    public static class DriverManager
    {
        public static Connection getConnection(string url)
        {
            throw new InvalidOperationException("No H2 database engine is available to open " + url);
        }
    }
}

namespace org.h2
{
    public static class Driver
    {
        public static void load()
        {
        }
    }
}
