/*
 * Maps integer data values to Substrate color groups, answering any value that was never set with
 * whatever is stored under key 0.
 */
using System.Collections.Generic;



namespace MCCToolChest
{
    public class BlockColorIndex
    {


        private Dictionary<int, Substrate.Data.ColorGroup> colorGroups;

        public BlockColorIndex()
        {
            this.colorGroups = new Dictionary<int, Substrate.Data.ColorGroup>();
            // Key 0 is the fallback for GetColorIndex, so it must exist. SetColorIndex may
            // overwrite it, which changes the answer for every unset value.
            this.colorGroups.Add(0, Substrate.Data.ColorGroup.Other);
        }

        public Substrate.Data.ColorGroup GetColorIndex(int data)
        {
            Substrate.Data.ColorGroup result = Substrate.Data.ColorGroup.Other;
            bool isKnown = this.colorGroups.ContainsKey(data);
            if (isKnown)
            {
                result = this.colorGroups[data];
            }
            else
            {
                result = this.colorGroups[0];
            }
            return result;
        }

        internal void SetColorIndex(int data, Substrate.Data.ColorGroup colorGroup)
        {
            this.colorGroups[data] = colorGroup;
        }
    }

}
