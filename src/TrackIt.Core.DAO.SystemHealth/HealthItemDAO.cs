using System;
using Mono.Data.Sqlite;
using TrackIt.Core.BOM.SystemHealth;
using TrackIt.Core.DataAccess;

namespace TrackIt.Core.DAO.SystemHealth
{
    /// <summary>
    /// Reads and stores <see cref="HealthItem"/> objects in the table HealthItem.
    /// </summary>
    public class HealthItemDAO
    {
        #region CONSTANTS
        /// <summary>
        /// The columns read into a <see cref="HealthItem"/>.
        /// </summary>
        private const string SelectHealthItems = "SELECT Id, Name, NameUIFieldId, StatusType, StatusDescription, StatusDetails FROM HealthItem ";
        #endregion

        #region FIELDS
        /// <summary>
        /// The instance.
        /// </summary>
        private static readonly HealthItemDAO _instance = new HealthItemDAO();
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="HealthItemDAO"/> class.
        /// </summary>
        private HealthItemDAO()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns>The instance.</returns>
        public static HealthItemDAO Instance()
        {
            return _instance;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Finds the items of a name.
        /// </summary>
        /// <param name="dbSession">The connected session.</param>
        /// <param name="name">The item name.</param>
        /// <returns>The items found; empty when there are none.</returns>
        public HealthItemCollection FindByName(DBSession dbSession, string name)
        {
            using (SqliteCommand command = dbSession.CreateCommand(SelectHealthItems + "WHERE Name = @name", false))
            {
                command.Parameters.AddWithValue("@name", name);
                return Read(command);
            }
        }

        /// <summary>
        /// Gets the item of a name.
        /// </summary>
        /// <param name="dbSession">The connected session.</param>
        /// <param name="name">The item name.</param>
        /// <returns>The item.</returns>
        /// <exception cref="InvalidOperationException">No item has that name.</exception>
        public HealthItem GetByName(DBSession dbSession, string name)
        {
            HealthItemCollection healthItems = FindByName(dbSession, name);

            if (healthItems.Count == 0)
            {
                throw new InvalidOperationException("No health item is stored under the name: " + name);
            }

            return healthItems[0];
        }

        /// <summary>
        /// Gets the item of an id.
        /// </summary>
        /// <param name="dbSession">The connected session.</param>
        /// <param name="id">The item id.</param>
        /// <returns>The item.</returns>
        /// <exception cref="InvalidOperationException">No item has that id.</exception>
        public HealthItem GetById(DBSession dbSession, int id)
        {
            using (SqliteCommand command = dbSession.CreateCommand(SelectHealthItems + "WHERE Id = @id", false))
            {
                command.Parameters.AddWithValue("@id", id);
                HealthItemCollection healthItems = Read(command);

                if (healthItems.Count == 0)
                {
                    throw new InvalidOperationException("No health item is stored under the id: " + id);
                }

                return healthItems[0];
            }
        }

        /// <summary>
        /// Inserts a new item, giving it its id, or updates a stored one.
        /// </summary>
        /// <param name="dbSession">The connected session.</param>
        /// <param name="healthItem">The item.</param>
        public void Persist(DBSession dbSession, HealthItem healthItem)
        {
            string commandText = (healthItem.Id == 0)
                ? "INSERT INTO HealthItem (Name, NameUIFieldId, StatusType, StatusDescription, StatusDetails) VALUES (@name, @nameUIFieldId, @statusType, @statusDescription, @statusDetails); SELECT last_insert_rowid();"
                : "UPDATE HealthItem SET Name = @name, NameUIFieldId = @nameUIFieldId, StatusType = @statusType, StatusDescription = @statusDescription, StatusDetails = @statusDetails WHERE Id = @id";

            using (SqliteCommand command = dbSession.CreateCommand(commandText, true))
            {
                command.Parameters.AddWithValue("@id", healthItem.Id);
                command.Parameters.AddWithValue("@name", healthItem.Name);
                command.Parameters.AddWithValue("@nameUIFieldId", healthItem.NameUIFieldId);
                command.Parameters.AddWithValue("@statusType", healthItem.StatusType.ToString());
                command.Parameters.AddWithValue("@statusDescription", healthItem.StatusDescription);
                command.Parameters.AddWithValue("@statusDetails", healthItem.StatusDetails);

                if (healthItem.Id == 0)
                {
                    healthItem.Id = Convert.ToInt32(command.ExecuteScalar());
                }
                else
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reads the items that a query selects.
        /// </summary>
        private static HealthItemCollection Read(SqliteCommand command)
        {
            HealthItemCollection healthItems = new HealthItemCollection();

            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    HealthItem healthItem = new HealthItem(reader.GetString(1), reader.IsDBNull(2) ? (int?)null : Convert.ToInt32(reader.GetValue(2)));
                    healthItem.Id = Convert.ToInt32(reader.GetValue(0));
                    healthItem.StatusType = (HealthStatusType)Enum.Parse(typeof(HealthStatusType), reader.GetString(3));
                    healthItem.StatusDescription = reader.IsDBNull(4) ? null : reader.GetString(4);
                    healthItem.StatusDetails = reader.IsDBNull(5) ? null : reader.GetString(5);
                    healthItems.Add(healthItem);
                }
            }

            return healthItems;
        }
        #endregion
    }
}
