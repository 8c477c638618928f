// Stand-in for the Unity SQLite plugin's SQLiteQuery (not served): one statement stepped row by row, through Microsoft.Data.Sqlite.
using Microsoft.Data.Sqlite;

public class SQLiteQuery
{
    private SqliteCommand command;
    private SqliteDataReader reader;

    public SQLiteQuery(SQLiteDB db, string sql)
    {
        command = db.connection.CreateCommand();
        command.CommandText = sql;
        reader = command.ExecuteReader();
    }

    public bool Step()
    {
        return reader.Read();
    }

    // 取值按 SQLite 自己的类型转换：文本里的数字可按整数/小数读，整数可按文本读，NULL 为 0 / ""
    public int GetInteger(string column)
    {
        int i = reader.GetOrdinal(column);
        if (reader.IsDBNull(i))
        {
            return 0;
        }
        return (int)reader.GetInt64(i);
    }

    public double GetDouble(string column)
    {
        int i = reader.GetOrdinal(column);
        if (reader.IsDBNull(i))
        {
            return 0;
        }
        return reader.GetDouble(i);
    }

    public string GetString(string column)
    {
        int i = reader.GetOrdinal(column);
        if (reader.IsDBNull(i))
        {
            return "";
        }
        return reader.GetString(i);
    }

    public void Release()
    {
        reader.Dispose();
        command.Dispose();
    }
}
