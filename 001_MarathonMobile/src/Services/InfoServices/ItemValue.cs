namespace Marathon
{
    /// <summary>
    /// A labelled readout; the base of LazyItemValue, shared by both SprintInfoService classes.
    /// </summary>
    public class ItemValue
    {
        public ItemValue(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }

        public virtual string Value { get; set; }
    }
}
