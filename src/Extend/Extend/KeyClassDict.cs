/*
 * A registry that maps each key to a Type and a tag, and creates new instances of the registered
 * type as ClassOf. All entries live in one private dictionary of KCNode values. The Tags helper is
 * given its owner and reads tags from that same dictionary, so tags added or removed through the
 * owner are seen at once.
 */
namespace TorsaRen.Extend.Extend
{
    using System;
    using System.Collections.Generic;

    public class KeyClassDict<TKey, ClassOf, TTag> where ClassOf: class, new()
    {
        // Fields
        private Dictionary<TKey, KCNode> Dict = new Dictionary<TKey, KCNode>();
        public Tags tags;

        // Methods
        public KeyClassDict()
        {
            this.tags = new Tags(this);
        }

        public KeyClassDict(params KeyTypeTag[] KeyClassTag) : this()
        {
            foreach (KeyTypeTag tag in KeyClassTag)
            {
                // A key that appears twice makes Dictionary.Add throw ArgumentException, so
                // construction stops partway through.
                this.Add(tag.Key, tag.type, tag.Tag);
            }
        }

        public void Add(TKey key, Type type, TTag tag)
        {
            this.Dict.Add(key, new KCNode(type, tag));
        }

        public bool ContainsKey(TKey key)
        {
            return this.Dict.ContainsKey(key);
        }

        public ClassOf CreateInstance(TKey key)
        {
            // This needs a public parameterless constructor on the registered type. If the type is
            // not a ClassOf, "as" returns null instead of throwing, and a missing key throws
            // KeyNotFoundException.
            return (Activator.CreateInstance(this[key]) as ClassOf);
        }

        public void Remove(TKey key)
        {
            // Removing a key that is not present does nothing.
            this.Dict.Remove(key);
        }

        // Properties
        public Type this[TKey key]
        {
            get
            {
                // A missing key throws KeyNotFoundException, and there is no fallback.
                return this.Dict[key].type;
            }
        }

        public Dictionary<TKey, KCNode>.KeyCollection Keys
        {
            get
            {
                return this.Dict.Keys;
            }
        }

        // Nested Types
        public class KCNode
        {
            public Type type;
            public TTag Tag;

            public KCNode(Type type, TTag Tag)
            {
                this.type = type;
                this.Tag = Tag;
            }
        }

        public class KeyTypeTag
        {
            public KeyTypeTag(TKey Key, Type type, TTag Tag)
            {
                this.Key = Key;
                this.type = type;
                this.Tag = Tag;
            }

            public TKey Key;
            public Type type;
            public TTag Tag;
        }

        public class Tags
        {
            private KeyClassDict<TKey, ClassOf, TTag> Kcd;

            public Tags(KeyClassDict<TKey, ClassOf, TTag> Kcd)
            {
                this.Kcd = Kcd;
            }

            // Properties
            public TTag this[TKey key]
            {
                get
                {
                    // Reads through the owner's private dictionary, so a missing key throws
                    // KeyNotFoundException.
                    return this.Kcd.Dict[key].Tag;
                }
            }
        }
    }
}
