-- The database of System Health, created when a database is new.
CREATE TABLE IF NOT EXISTS HealthItem (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT NOT NULL UNIQUE,
    NameUIFieldId INTEGER NULL,
    StatusType TEXT NOT NULL,
    StatusDescription TEXT NULL,
    StatusDetails TEXT NULL
);

CREATE TABLE IF NOT EXISTS SystemLog (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Time TEXT NOT NULL,
    Context TEXT NOT NULL,
    EventType TEXT NOT NULL,
    Summary TEXT NOT NULL,
    Details TEXT NULL,
    AdditionalText TEXT NULL
);
