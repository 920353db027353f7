/*
 * Checks database sessions and the health item DAO against the tests' database. What a session
 * saves is seen by later sessions, while what it only persisted is not. The DAO assigns ids, finds
 * items by name and by id, and updates a status. It throws for an unknown name. Each test uses a
 * new GUID as the item name, so rows left by other tests or earlier runs cannot match.
 */
using System;
using TrackIt.Core.BOM.SystemHealth;
using TrackIt.Core.DAO.SystemHealth;
using TrackIt.Core.DataAccess;
using TrackIt.Core.Localization;
using Xunit;

namespace TrackIt.Core.SystemHealth.Tests
{
    /// <summary>
    /// Sessions and the health item DAO on the tests' database.
    /// </summary>
    [Collection("SystemHealth")]
    public class DataAccessTests
    {
        [Fact]
        public void ASessionKeepsOnlyWhatItSaved()
        {
            string name = Guid.NewGuid().ToString();

            using (DBSession dbSession = DBSession.OpenNew(null).Connect())
            {
                // The item is persisted but never saved. The second Close must be accepted without
                // an exception.
                HealthItemDAO.Instance().Persist(dbSession, NewHealthItem(name));
                dbSession.Close();
                dbSession.Close();
            }

            using (DBSession dbSession = DBSession.OpenNew(null).Connect())
            {
                // The first session closed without SaveChanges, so a search by the same name finds
                // nothing.
                Assert.Empty(HealthItemDAO.Instance().FindByName(dbSession, name));
                HealthItemDAO.Instance().Persist(dbSession, NewHealthItem(name));
                dbSession.SaveChanges();
            }

            using (DBSession dbSession = DBSession.OpenNew(null).Connect())
            {
                // Only the item that was persisted and then saved by the second session is found,
                // exactly once.
                Assert.Single(HealthItemDAO.Instance().FindByName(dbSession, name));
            }
        }

        [Fact]
        public void TheDaoFindsWhatItPersistedAndUpdatesIt()
        {
            string name = Guid.NewGuid().ToString();

            using (DBSession dbSession = DBSession.OpenNew(null).Connect())
            {
                HealthItem healthItem = NewHealthItem(name);
                HealthItemDAO.Instance().Persist(dbSession, healthItem);
                // Persist sets the Id on the object passed in, so a nonzero Id exists before any
                // save.
                Assert.NotEqual(0, healthItem.Id);

                // Within the same session the item is found by name without SaveChanges, and every
                // field matches what NewHealthItem set.
                HealthItem found = HealthItemDAO.Instance().GetByName(dbSession, name);
                Assert.Equal(healthItem.Id, found.Id);
                Assert.Equal(42, found.NameUIFieldId);
                Assert.Equal(HealthStatusType.Unhealthy, found.StatusType);
                Assert.Equal("Low", found.StatusDescription);
                Assert.Equal("1 MB", found.StatusDetails);

                // The disabled status carries null details, so after the second Persist the stored
                // StatusDetails must be null.
                found.SetStatus(new HealthStatus(HealthStatusType.Disabled, HealthItemManager.GetDisabledStatusDescription(), null));
                HealthItemDAO.Instance().Persist(dbSession, found);

                HealthItem updated = HealthItemDAO.Instance().GetById(dbSession, healthItem.Id);
                Assert.Equal(HealthStatusType.Disabled, updated.StatusType);
                Assert.Equal("This item is disabled and is not monitored.", updated.StatusDescription);
                Assert.Null(updated.StatusDetails);

                // GetByName throws instead of returning null when no item has the name, and its
                // message includes the name searched for.
                InvalidOperationException exception = Assert.Throws<InvalidOperationException>(() => HealthItemDAO.Instance().GetByName(dbSession, "Nowhere"));
                Assert.Contains("Nowhere", exception.Message);
            }
        }

        private static HealthItem NewHealthItem(string name)
        {
            HealthItem healthItem = new HealthItem(name, 42);
            // The details are a format with one argument, read back as the formatted text "1 MB".
            healthItem.SetStatus(new HealthStatus(HealthStatusType.Unhealthy, new LocalizedStringWithNoSubstitutions("Low"), new LocalizedString("{0} MB", 1)));
            return healthItem;
        }
    }
}
