namespace MCCToolChest.MCSBCode.GRFSupport
{
    /// <summary>
    /// One entry of the game rules file's rule names; a rule item's Id is the index of its rule.
    /// </summary>
    public class GRFRule
    {
        private int id;
        private string name;

        public GRFRule(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public int Id
        {
            get => id;
            set => id = value;
        }

        public string Name
        {
            get => name;
            set => name = value;
        }
    }
}
