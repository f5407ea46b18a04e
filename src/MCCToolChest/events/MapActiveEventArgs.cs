/*
 * Carries the MCMap for a map-activation event; the map can be given to the constructor or set
 * later through Map.
 */
using System;
using MCCToolChest.model;

namespace MCCToolChest.events {
    public class MapActiveEventArgs : EventArgs {
        private MCMap _map;
        public MapActiveEventArgs() {}
        public MapActiveEventArgs(MCMap map) { _map = map; }
        public MCMap Map {
            get { return _map; }
            set { _map = value; }
        }
    }
}
