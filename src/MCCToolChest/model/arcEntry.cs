/*
 * Mutable table-of-contents entry for an archive, holding a relative file name, its byte length
 * and the offset of its data. Pos is settable so a builder can shift offsets once the table's own
 * length is known.
 */
namespace MCCToolChest.model
{
    public class ArcEntry
    {
        string name;
        int size;
        int pos;

        public ArcEntry()
        { }

        public ArcEntry(string name, int size, int pos)
        {
            this.name = name;
            this.size = size;
            this.pos = pos;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int Size
        {
            get { return size; }
            set { size = value; }
        }

        public int Pos
        {
            get { return pos; }
            set { pos = value; }
        }
    }
}
