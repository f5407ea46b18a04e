/*
 * Event data holding a world's name and folder as plain strings; both can be passed to the
 * constructor or set afterwards, and neither value is checked.
 */
using System;

namespace MCCToolChest.Events {
    public class PCWorldEventArgs : EventArgs {
        private string _name;
        private string _folder;
        public PCWorldEventArgs() {}
        public PCWorldEventArgs(string name, string folder) {
            _name = name;
            _folder = folder;
        }
        public string Name {
            get { return _name; }
            set { _name = value; }
        }
        public string Folder {
            get { return _folder; }
            set { _folder = value; }
        }
    }
}
