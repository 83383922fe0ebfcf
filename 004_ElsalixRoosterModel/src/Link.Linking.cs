namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A link's name and its priority among the links of its participants (1 first).
    /// </summary>
    public partial class Link
    {
        private string _name = string.Empty;
        private uint _priority;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        public uint Priority
        {
            get { return _priority; }
            set
            {
                _priority = value;
                RaisePropertyChanged("Priority");
            }
        }

        /// <summary>
        /// Tells the link's holders that it is gone.
        /// </summary>
        internal void delete()
        {
            RaiseObjectDeleted(this);
        }
    }
}
