using MCCToolChest.controls;

namespace MCCToolChest.events
{
    /// <summary>
    /// A row of a list reports that it became the active row.
    /// </summary>
    public delegate void MetaTagEntryActive(MetaTagEntry entry);
}
