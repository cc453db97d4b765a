/*
 * Stand-in for the shell's model-database change notice (LANNOLOR.Amelia.DataModule.Interface.Services):
 * the kinds of data source and the arguments of the "DataBaseChanged" event topic.
 */
using System;

namespace LANNOLOR.Amelia.DataModule.Interface.Services
{
    /// <summary>The kind of database behind the data source.</summary>
    public enum DBTypes
    {
        Unknown = -1,
        PostgreSQL = 0,
        PostGis = PostgreSQL,
        SpatiaLite = 1
    }

    /// <summary>Why the database changed.</summary>
    public enum InvokeReason
    {
        Write,
        FormProcess
    }

    /// <summary>The arguments of the "DataBaseChanged" event topic.</summary>
    public class DbChangeEventArgs : EventArgs
    {
        public DbChangeEventArgs(DBTypes dbType, InvokeReason reason)
        {
            DbType = dbType;
            Reason = reason;
        }

        public DBTypes DbType { get; private set; }

        public InvokeReason Reason { get; private set; }
    }

    /// <summary>A data source in a PostGIS database.</summary>
    public interface IDataSourcePostGIS : IDataSource
    {
    }

    /// <summary>A data source in a SpatiaLite database.</summary>
    public interface IDataSourceSpatiaLite : IDataSource
    {
    }
}
