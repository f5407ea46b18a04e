/*
 * Holds one mutable name, starting as an empty string rather than null.
 */
using System;

namespace Common
{
    internal class NameHolder
    {
        private String name;
        public NameHolder()
        {
            this.name = "";
        }

        public String Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

    }
}
