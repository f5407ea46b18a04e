/*
 * Holds four strings that describe a credential: a key, a title, a description and an owner. Each
 * is kept in a private field behind a get/set property that stores values without checks.
 */
namespace App.Credentials
{
    internal class ApiCredentials
    {
        private string _key;

        private string _title;

        private string _description;

        private string _owner;

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        public ApiCredentials()
        {
        }

        /// <summary>
        /// Arguments come as key, owner, title, description, so callers passing them by position
        /// must put the owner second, before the title.
        /// </summary>
        public ApiCredentials(string key, string owner, string title, string description)
        {
            Key = key;
            Title = title;
            Description = description;
            Owner = owner;
        }
    }
}
