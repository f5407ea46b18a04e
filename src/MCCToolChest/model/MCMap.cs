/*
 * Wraps a Substrate Map together with its index, display name and status, all readable and
 * replaceable through properties. The index-only constructor creates a new empty map and marks it
 * New, while the three-argument constructor wraps a map that already exists.
 */
using Substrate.Data;
using System;
using System.Text;

namespace MCCToolChest.model
{
    public class MCMap
    {
        string name;
        Map map;
        int index;
        MapStatusType mapStatus;

        public MCMap(){}

        public MCMap(int index)
        {
            this.index = index;
            this.name = GlobalSettings.Language.GetString("inventory_txt_map_") + index;
            this.map = new Map(); //empty map
            this.mapStatus = MapStatusType.New;
        }

        /// <summary>
        /// mapStatus is left at its enum default here and is not set to New.
        /// </summary>
        public MCMap(int index,string name,Map map)
        {
            this.index = index;
            this.name = name;
            this.map = map;
        }

        public string Name
        {
            set { name = value; }
            get { return name; }
        }

        
        public Map Map 
        {
            set { map = value; }
            get { return map; }
        }

        
        public int Index 
        {
            set { index = value; }
            get { return index; }
        }

        public MapStatusType MapStatus
        {
            set { mapStatus = value; }
            get { return mapStatus; }
        }
    }
}
