using System;

namespace Save_Manager.events
{
    /// <summary>
    /// Carries the name and path of the save that a save list reports as selected or opened.
    /// </summary>
    public class SaveSelectedEventArgs : EventArgs
    {
        public string Name { get; set; }
        public string Path { get; set; }
    }
}
