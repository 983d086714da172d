namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Kinds of change the managers and the message raise. The later names are the ones the panels
    /// test for the same changes.
    /// </summary>
    public enum DataChangeFlagEnum
    {
        Unknown = -1,
        None = 0,
        ItemAdded = 1,
        ItemUpdated = 2,
        ItemRemoved = 3,
        DataRefreshed = 4,

        Add = ItemAdded, ADD = ItemAdded, Added = ItemAdded, Inserted = ItemAdded,
        Update = ItemUpdated, Updated = ItemUpdated, Modify = ItemUpdated, PROPERTIESCHANGE = ItemUpdated, StatusChanged = ItemUpdated,
        Remove = ItemRemoved, REMOVE = ItemRemoved, Removed = ItemRemoved, RemoveItem = ItemRemoved, Deleted = ItemRemoved,
        Load = DataRefreshed, LoadAll = DataRefreshed, CLEAR = DataRefreshed, Cleared = DataRefreshed
    }
}
