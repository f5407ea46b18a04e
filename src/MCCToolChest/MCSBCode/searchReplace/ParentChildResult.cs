using Substrate.Nbt;

namespace MCCToolChest.MCSBCode.searchReplace
{
    /// <summary>
    /// Where a condition selector led: the last node reached, the node it names (null when that is
    /// missing) and whether the whole selector could be walked.
    /// </summary>
    public class ParentChildResult
    {
        public ParentChildResult(TagNode parent, TagNode child, bool completed)
        {
            Parent = parent;
            Child = child;
            Completed = completed;
        }

        public TagNode Parent { get; private set; }

        public TagNode Child { get; private set; }

        public bool Completed { get; private set; }
    }
}
