namespace TorsaRen.ObneVan.Extend
{
    /// <summary>
    /// A key with its value: SQL parameter name and value, a compare mode and its caption, a
    /// result flag and its message. ToString gives Value, so a combo box shows the caption.
    /// </summary>
    public class SGKeyValuePair<TKey, TValue>
    {
        public SGKeyValuePair(TKey key)
        {
            Key = key;
        }

        public SGKeyValuePair(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; private set; }

        public TValue Value { get; private set; }

        public override string ToString()
        {
            return Value == null ? "" : Value.ToString();
        }
    }
}
