namespace MCCToolChest.model.SearchReplace
{
    /// <summary>
    /// Holds no state, so every instance carries the same information.
    /// </summary>
    public class SearchReplaceResult
    {
        public SearchReplaceResult()
        {
        }
    }
}
