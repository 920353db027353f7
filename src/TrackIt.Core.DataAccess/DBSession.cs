using System;
using System.IO;
using Mono.Data.Sqlite;
using TrackIt.Core.Configuration;
using TrackIt.Core.Credential;
using TrackIt.Utility.Common;

namespace TrackIt.Core.DataAccess
{
    /// <summary>
    /// A session with the database, the SQLite file that the configuration of the
    /// <c>TrackIt.Core.DataAccess</c> component names. What the session changes is kept only when
    /// <see cref="SaveChanges"/> is called.
    /// </summary>
    public class DBSession : IDisposable
    {
        #region CONSTANTS
        /// <summary>
        /// Name of the component whose configuration names the database file.
        /// </summary>
        private const string DataAccessComponentName = "TrackIt.Core.DataAccess";

        /// <summary>
        /// Name of the parameter holding the database file; a relative path is taken from the configuration folder.
        /// </summary>
        private const string DatabaseFileParameterName = "DatabaseFile";
        #endregion

        #region FIELDS
        /// <summary>
        /// The open connection; null until <see cref="Connect"/> and after <see cref="Close"/>.
        /// </summary>
        private SqliteConnection _connection;

        /// <summary>
        /// The transaction of the changes not saved yet; null while there are none.
        /// </summary>
        private SqliteTransaction _transaction;
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="DBSession"/> class, not connected.
        /// </summary>
        public DBSession()
        {
        }

        /// <summary>
        /// Creates a new session for the caller; SQLite has no users, so the credentials grant nothing more.
        /// </summary>
        /// <param name="credentials">The caller's credentials.</param>
        /// <returns>The session, not connected.</returns>
        public static DBSession OpenNew(SecurityCredentials credentials)
        {
            return new DBSession();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Opens the database, creating its tables when it is new.
        /// </summary>
        /// <returns>This session, connected.</returns>
        public DBSession Connect()
        {
            string databaseFile = RampComponentConfiguration.GetComponentConfiguration(DataAccessComponentName).GetStringParameterValue(DatabaseFileParameterName);

            if (ValueUtility.IsEmptyOrNullString(databaseFile))
            {
                throw new ConfigurationException(ConfigurationErrorCode.ConfigurationBootstrapError, "No " + DatabaseFileParameterName + " in the configuration of " + DataAccessComponentName + ".");
            }

            // WAL lets the system log write in a session of its own while this one reads.
            _connection = new SqliteConnection("Data Source=" + Path.Combine(RampComponentConfiguration.ConfigurationFolder, databaseFile) + ";Journal Mode=WAL");
            _connection.Open();

            using (SqliteCommand command = CreateCommand("SELECT count(*) FROM sqlite_master", false))
            {
                if (Convert.ToInt64(command.ExecuteScalar()) == 0)
                {
                    CreateTables();
                }
            }

            return this;
        }

        /// <summary>
        /// Creates a command of this session. The transaction begins with the first command that
        /// changes data, so that reads before it hold no snapshot that another session's write
        /// would make stale.
        /// </summary>
        /// <param name="commandText">The SQL.</param>
        /// <param name="changesData">Whether the command changes data.</param>
        /// <returns>The command.</returns>
        internal SqliteCommand CreateCommand(string commandText, bool changesData)
        {
            if (changesData && _transaction == null)
            {
                _transaction = _connection.BeginTransaction();
            }

            SqliteCommand command = _connection.CreateCommand();
            command.CommandText = commandText;
            command.Transaction = _transaction;
            return command;
        }

        /// <summary>
        /// Keeps what the session changed so far.
        /// </summary>
        public void SaveChanges()
        {
            if (_transaction != null)
            {
                _transaction.Commit();
                _transaction.Dispose();
                _transaction = null;
            }
        }

        /// <summary>
        /// Discards what was not saved and closes the database; it may be called again.
        /// </summary>
        public void Close()
        {
            if (_transaction != null)
            {
                _transaction.Rollback();
                _transaction.Dispose();
                _transaction = null;
            }

            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
            }
        }

        /// <summary>
        /// Closes the session.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Runs the schema embedded in the assembly.
        /// </summary>
        private void CreateTables()
        {
            using (StreamReader schema = new StreamReader(typeof(DBSession).Assembly.GetManifestResourceStream("TrackIt.Core.DataAccess.Schema.sql")))
            using (SqliteCommand command = CreateCommand(schema.ReadToEnd(), false))
            {
                command.ExecuteNonQuery();
            }
        }
        #endregion
    }
}
