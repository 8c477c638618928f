// Stand-in for the Unity SQLite plugin's SQLiteDB (not served): opens a database given as its file's bytes, through Microsoft.Data.Sqlite.
using System.IO;
using Microsoft.Data.Sqlite;

public class SQLiteDB
{
    internal SqliteConnection connection;
    private string tempPath;

    // 把整个数据库文件的字节写到一个临时文件再打开（只读）
    public void OpenStream(string name, MemoryStream stream)
    {
        tempPath = Path.Combine(Path.GetTempPath(), name + "_" + Path.GetRandomFileName() + ".db");
        File.WriteAllBytes(tempPath, stream.ToArray());
        connection = new SqliteConnection("Data Source=" + tempPath + ";Mode=ReadOnly;Pooling=False");
        connection.Open();
    }

    public void Close()
    {
        connection.Close();
        connection.Dispose();
        connection = null;
        File.Delete(tempPath);
        tempPath = null;
    }
}
