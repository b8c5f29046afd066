/*
 * Waits to compute an item's text until Value is first read, then caches it so the delegate runs
 * at most once.
 */
namespace Marathon
{
    public class LazyItemValue : ItemValue
    {
        public delegate string Method();

        private readonly Method _valueMethod;
        private bool _loaded;

        public LazyItemValue(string key, Method valueMethod)
            : base(key)
        {
            _valueMethod = valueMethod;
        }

        public override string Value
        {
            get
            {
                // The flag, not a null check, records loading, so a null result is cached as well.
                if(!_loaded)
                {
                    base.Value = _valueMethod();
                    _loaded = true;
                }

                return base.Value;
            }
        }
    }
}
