using StringLookup;

namespace MCCToolChest.store
{
    /// <summary>
    /// The overworld's dimension name and the four region files that meet at the world origin,
    /// named by the quarter of the dimension they hold; the same string-table names the
    /// scan-order tables use.
    /// </summary>
    public static class PegasusConstants
    {
        public static readonly string DimensionOverworld = StringTable.BtrlP05CKM(9726);
        public static readonly string RegionNw = StringTable.BtrlP05CKM(9768);
        public static readonly string RegionNe = StringTable.BtrlP05CKM(9812);
        public static readonly string RegionSw = StringTable.BtrlP05CKM(9852);
        public static readonly string RegionSe = StringTable.BtrlP05CKM(9892);
    }
}
