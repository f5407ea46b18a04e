/*
 * Tracks a first, current and last integer index, each settable on its own; a new instance starts
 * all three at -1.
 */
namespace Indexing
{
    class EntityPosition
    {
        private int firstIndex;
        private int lastIndex;

        public int CurrentIndex { get; set; }

        public int GetLastIndex()
        {
            return this.lastIndex;
        }

        public void SetLastIndex(int value)
        {
            this.lastIndex = value;
        }

        public int GetFirstIndex()
        {
            return this.firstIndex;
        }

        public void SetFirstIndex(int value)
        {
            this.firstIndex = value;
        }

        /// <summary>
        /// Using -1 lets a fresh position be told apart from one set to index zero.
        /// </summary>
        public EntityPosition()
        {
            this.firstIndex = -1;
            this.CurrentIndex = -1;
            this.lastIndex = -1;
        }
    }
}
