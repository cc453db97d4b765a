using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser
{
    /// <summary>
    /// An ODBC data source; the .odbc file holds its connection string. One table per table or view of the source.
    /// </summary>
    public class ODBCDataParser : IEngineDataParser
    {
        /// <summary>
        /// The ODBC handle type of an environment.
        /// </summary>
        private const short HandleTypeEnvironment = 1;
        /// <summary>
        /// The ODBC handle type of a connection.
        /// </summary>
        private const short HandleTypeConnection = 2;
        /// <summary>
        /// The ODBC handle type of a statement.
        /// </summary>
        private const short HandleTypeStatement = 3;
        /// <summary>
        /// The environment attribute that sets the ODBC version the program expects.
        /// </summary>
        private const int AttributeOdbcVersion = 200;
        /// <summary>
        /// The value of AttributeOdbcVersion for ODBC 3.
        /// </summary>
        private const int OdbcVersion3 = 3;

        /// <summary>
        /// The .odbc file, which holds the connection string.
        /// </summary>
        private readonly string _path;

        public ODBCDataParser(string path)
        {
            _path = path;
        }

        public DataSet ParseData()
        {
            if (!DataParserHelper.CheckSource(_path, false))
                return new DataSet();
            DataSet ds = new DataSet();
            using (OdbcConnection connection = _Open())
            {
                foreach (string tableName in _GetTableNames())
                {
                    new OdbcDataAdapter("SELECT * FROM " + _Quote(connection, tableName), connection).Fill(ds, tableName);
                }
            }
            return ds;
        }

        /// <summary>
        /// Creates the tables the source lacks, then inserts the rows of each table.
        /// </summary>
        public void SaveData(DataSet ds)
        {
            using (OdbcConnection connection = _Open())
            {
                List<string> tableNames = _GetTableNames();
                foreach (DataTable table in ds.Tables)
                {
                    List<DataColumn> columns = table.Columns.Cast<DataColumn>().ToList();
                    string quotedTable = _Quote(connection, table.TableName);
                    if (!tableNames.Contains(table.TableName, StringComparer.OrdinalIgnoreCase))
                        _Execute(connection, string.Format("CREATE TABLE {0} ({1})", quotedTable, string.Join(", ", columns.Select(c => _Quote(connection, c.ColumnName) + " " + _GetSqlType(c.DataType)))), null);
                    string insert = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", quotedTable, string.Join(", ", columns.Select(c => _Quote(connection, c.ColumnName))), string.Join(", ", columns.Select(c => "?")));
                    foreach (DataRow row in table.Rows)
                    {
                        _Execute(connection, insert, row);
                    }
                }
            }
        }

        /// <summary>
        /// Opens a connection by the connection string in the .odbc file.
        /// </summary>
        private OdbcConnection _Open()
        {
            OdbcConnection connection = new OdbcConnection(File.ReadAllText(_path).Trim());
            connection.Open();
            return connection;
        }

        /// <summary>
        /// The tables and views, by the ODBC catalog function SQLTables (OdbcConnection.GetSchema needs metadata that
        /// Mono's System.Data lacks).
        /// </summary>
        private List<string> _GetTableNames()
        {
            IntPtr environment, connection, statement;
            string connectionString = File.ReadAllText(_path).Trim();
            short length;
            SQLAllocHandle(HandleTypeEnvironment, IntPtr.Zero, out environment);
            SQLSetEnvAttr(environment, AttributeOdbcVersion, (IntPtr)OdbcVersion3, 0);
            SQLAllocHandle(HandleTypeConnection, environment, out connection);
            SQLDriverConnect(connection, IntPtr.Zero, connectionString, (short)connectionString.Length, null, 0, out length, 0);
            SQLAllocHandle(HandleTypeStatement, connection, out statement);
            SQLTables(statement, null, 0, null, 0, null, 0, "TABLE,VIEW", 10);
            List<string> names = new List<string>();
            byte[] name = new byte[1024];
            IntPtr nameLength;
            while (SQLFetch(statement) == 0 && SQLGetData(statement, 3, 1, name, (IntPtr)name.Length, out nameLength) == 0)
            {
                names.Add(Encoding.Default.GetString(name, 0, (int)nameLength));
            }
            SQLFreeHandle(HandleTypeStatement, statement);
            SQLDisconnect(connection);
            SQLFreeHandle(HandleTypeConnection, connection);
            SQLFreeHandle(HandleTypeEnvironment, environment);
            return names;
        }

        /// <summary>
        /// Allocates an environment, connection or statement handle.
        /// </summary>
        [DllImport("odbc32.dll")]
        private static extern short SQLAllocHandle(short handleType, IntPtr inputHandle, out IntPtr outputHandle);

        /// <summary>
        /// Sets an attribute of an environment.
        /// </summary>
        [DllImport("odbc32.dll")]
        private static extern short SQLSetEnvAttr(IntPtr environment, int attribute, IntPtr value, int length);

        /// <summary>
        /// Connects by a connection string.
        /// </summary>
        [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
        private static extern short SQLDriverConnect(IntPtr connection, IntPtr window, string inConnectionString, short inLength, byte[] outConnectionString, short bufferLength, out short outLength, ushort driverCompletion);

        /// <summary>
        /// Lists the source's tables of the given types as a result set (the name is its third column).
        /// </summary>
        [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
        private static extern short SQLTables(IntPtr statement, string catalog, short catalogLength, string schema, short schemaLength, string table, short tableLength, string tableType, short tableTypeLength);

        /// <summary>
        /// Moves to the next row of a result set.
        /// </summary>
        [DllImport("odbc32.dll")]
        private static extern short SQLFetch(IntPtr statement);

        /// <summary>
        /// Reads a column of the current row.
        /// </summary>
        [DllImport("odbc32.dll")]
        private static extern short SQLGetData(IntPtr statement, ushort column, short targetType, byte[] value, IntPtr bufferLength, out IntPtr length);

        /// <summary>
        /// Closes a connection.
        /// </summary>
        [DllImport("odbc32.dll")]
        private static extern short SQLDisconnect(IntPtr connection);

        /// <summary>
        /// Frees a handle.
        /// </summary>
        [DllImport("odbc32.dll")]
        private static extern short SQLFreeHandle(short handleType, IntPtr handle);

        /// <summary>
        /// Quotes a table or column name as the source's driver does.
        /// </summary>
        private static string _Quote(OdbcConnection connection, string name)
        {
            return new OdbcCommandBuilder().QuoteIdentifier(name, connection);
        }

        /// <summary>
        /// Runs a statement; the row's values are its parameters.
        /// </summary>
        private static void _Execute(OdbcConnection connection, string sql, DataRow row)
        {
            using (OdbcCommand command = new OdbcCommand(sql, connection))
            {
                for (int i = 0; row != null && i < row.ItemArray.Length; i++)
                {
                    command.Parameters.AddWithValue("p" + i, row[i]);
                }
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The SQL column type for a column type.
        /// </summary>
        private static string _GetSqlType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                    return "INTEGER";
                case TypeCode.Int64:
                    return "BIGINT";
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return "FLOAT";
                case TypeCode.Boolean:
                    return "BIT";
                case TypeCode.DateTime:
                    return "TIMESTAMP";
                default:
                    return "VARCHAR(255)";
            }
        }
    }
}
