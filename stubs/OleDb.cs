// 替代品：Windows 上的 Jet OLE DB 提供程序（System.Data.OleDb）在 Mono 下没有实现。
// 这里只有程序调用到的成员：把连接串里 Data Source 指向的文件当作 SQLite 数据库打开（Mono.Data.Sqlite），
// 给定的 SQL 原样在其中执行。
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SqliteConnection sqlite;

        public OleDbConnection(String connectionString)
        {
            String dataSource = "";
            foreach (String part in connectionString.Split(';'))
            {
                if (part.Trim().StartsWith("Data Source=", StringComparison.OrdinalIgnoreCase))
                {
                    // Keys other than Data Source, Provider included, are dropped here. The real
                    // OleDbConnection passes them on to the named provider.
                    dataSource = part.Substring(part.IndexOf('=') + 1).Trim().Replace('\\', '/');
                }
            }
            // 文件不存在时报错，不新建空库
            sqlite = new SqliteConnection("Data Source=" + dataSource + ";FailIfMissing=True");
        }

        public void Open()
        {
            sqlite.Open();
        }

        public void Close()
        {
            sqlite.Close();
        }
    }

    public class OleDbDataAdapter
    {
        private SqliteDataAdapter adapter;

        public OleDbDataAdapter(String selectCommandText, OleDbConnection selectConnection)
        {
            adapter = new SqliteDataAdapter(selectCommandText, selectConnection.sqlite);
        }

        public int Fill(DataSet dataSet, String srcTable)
        {
            return adapter.Fill(dataSet, srcTable);
        }
    }
}
