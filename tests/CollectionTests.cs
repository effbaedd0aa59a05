/*
 * Checks the collection types and list helpers in TorsaRen.Extend: capacity-limited queues, list
 * wrappers that pass reads and writes through to a backing list, keyed sets and dictionaries, a
 * two-value queue, IList extension helpers and ExClone property copying. Animal, Dog, Cat and
 * Badge are plain models, and AnimalDict supplies the key rules KeyDict needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorsaRen.Extend;
using TorsaRen.Extend.Collections;
using TorsaRen.Extend.Extend;
using Xunit;

namespace TorsaRen.Tests
{
    public class Animal { public int Id { get; set; } public string Name { get; set; } }
    public class Dog : Animal { }
    public class Cat : Animal { }
    /// <summary>
    /// Id has only a getter returning 9, so copying an Animal onto a Badge can set Name but not Id.
    /// </summary>
    public class Badge { public int Id { get { return 9; } } public string Name { get; set; } }

    /// <summary>
    /// getKey reads an Animal's Id, and KeyOf matches a value to a key by comparing that Id.
    /// </summary>
    public class AnimalDict : KeyDict<Animal, int>
    {
        public AnimalDict(IList<Animal> value) : base(value) { }
        protected override int getKey(Animal t) { return t.Id; }
        protected override bool KeyOf(Animal value, int key) { return value.Id == key; }
    }

    public class CollectionTests
    {
        [Fact]
        public void AnchorQueueKeepsTheNewestUpToItsCapacity()
        {
            // With capacity 3 in ascending order, adding 1, 2, 3, 4 drops the oldest and leaves 2,
            // 3, 4; with capacity 2 in descending order, adding 1, 2, 3 leaves 3, 2, newest first.
            AnchorQueue<int> queue = new AnchorQueue<int>(3, false);
            queue.AddRange(new[] { 1, 2, 3, 4 });
            Assert.Equal(new[] { 2, 3, 4 }, queue);
            AnchorQueue<int> desc = new AnchorQueue<int>(2, true);
            desc.AddRange(new[] { 1, 2, 3 });
            Assert.Equal(new[] { 3, 2 }, desc);
            // Setting Capacity to 5000 is expected to be refused, leaving it at 2.
            desc.Capacity = 5000;
            Assert.Equal(2, desc.Capacity);
        }

        [Fact]
        public void ListWrappersReadThroughAndRefuseChanges()
        {
            int[] array = { 1, 2, 3 };
            IList<int> wrapped = new ArrayToGIList<int>(array);
            // Writes reach the wrapped array, while Add is expected to throw.
            wrapped[0] = 7;
            Assert.Equal(7, array[0]);
            Assert.Throws<Exception>(() => wrapped.Add(4));

            List<int> source = new List<int> { 1, 2 };
            IList<int> readOnly = new ReadOnlyIList<int>(source);
            // The wrapper sees items added to its source afterwards, so it is a view rather than a
            // copy; setting an element is expected to throw.
            source.Add(3);
            Assert.Equal(new[] { 1, 2, 3 }, readOnly);
            Assert.Throws<Exception>(() => readOnly[0] = 5);

            System.Collections.ArrayList untyped = new System.Collections.ArrayList { new Dog { Id = 1 }, "not an animal" };
            // A non-Animal element in the untyped list reads as null, and Add appends to the
            // underlying ArrayList.
            IList<Animal> typed = new IListToGIList<Animal>(untyped);
            Assert.Equal(1, typed[0].Id);
            Assert.Null(typed[1]);
            typed.Add(new Cat { Id = 2 });
            Assert.Equal(3, untyped.Count);

            ExUpcastList<Animal, Dog> dogs = new ExUpcastList<Animal, Dog>();
            dogs.Add(new Dog { Id = 3 });
            Assert.Equal(3, dogs[0].Id);
            // A Cat must be refused by a list that holds Dogs.
            Assert.Throws<Exception>(() => dogs.Add(new Cat()));
        }

        [Fact]
        public void KeyedSetsFindByIdAndRefuseMismatches()
        {
            IdObjectSet<Animal> set = new IdObjectSet<Animal>("Id");
            // The third item repeats Id 2, so Add is expected to report 2 items added; an absent
            // Id such as 9 reads as null rather than throwing.
            Assert.Equal(2, set.Add(new List<Animal> { new Dog { Id = 1 }, new Cat { Id = 2 }, new Cat { Id = 2 } }));
            Assert.True(set.ContainsId(2));
            Assert.Null(set[9]);
            set[1] = new Cat { Id = 1, Name = "新" };
            Assert.Equal("新", set[1].Name);
            // Setting key 1 to an object whose Id is 5 must throw, and so must building a set on a
            // property name Animal lacks.
            Assert.Throws<Exception>(() => set[1] = new Cat { Id = 5 });
            Assert.Throws<Exception>(() => new IdObjectSet<Animal>("Code"));

            AnimalDict dict = new AnimalDict(new List<Animal> { new Dog { Id = 4, Name = "旺财" } });
            dict.Add(new Cat { Id = 5, Name = "咪" });
            Assert.True(dict.ContainsKey(4));
            Assert.Equal("旺财", dict[4].Name);
            // Each yields the constructor's item plus the added one; an unknown key throws here,
            // unlike IdObjectSet.
            Assert.Equal(2, dict.Each().Count());
            Assert.Throws<Exception>(() => dict[6]);

            // Each key maps to a Type and a description, and CreateInstance is expected to build
            // an object of the registered type.
            KeyClassDict<string, Animal, string> kinds = new KeyClassDict<string, Animal, string>(
                new KeyClassDict<string, Animal, string>.KeyTypeTag("dog", typeof(Dog), "狗"));
            kinds.Add("cat", typeof(Cat), "猫");
            Assert.IsType<Cat>(kinds.CreateInstance("cat"));
            kinds.Remove("dog");
            Assert.False(kinds.ContainsKey("dog"));

            // The first argument is the value returned for a missing key; without it, a missing
            // key throws KeyNotFoundException.
            ExDict<string, int> withDefault = new ExDict<string, int>(-1, new ExDict<string, int>.KeyValue("a", 1));
            Assert.Equal(1, withDefault["a"]);
            Assert.Equal(-1, withDefault["b"]);
            Assert.Throws<KeyNotFoundException>(() => new ExDict<string, int>()["b"]);
        }

        [Fact]
        public void QueuesListHelpersAndCopies()
        {
            DoubleQueue<int, string> pairs = new DoubleQueue<int, string>();
            pairs.Enqueue(1, "一");
            pairs.Enqueue(2, "二");
            int n; string s;
            // Dequeue hands back the oldest pair through the out parameters and removes it,
            // leaving one pair.
            pairs.Dequeue(out n, out s);
            Assert.Equal("一", s);
            Assert.Equal(1, pairs.Count);

            IList<string> words = new List<string> { "c", "a", "b" };
            words.Sort((x, y) => string.CompareOrdinal(x, y));
            Assert.Equal(new[] { "a", "b", "c" }, words);
            IList<int> list = new List<int> { 1, 2, 3 };
            // The copy is independent, so adding to it leaves the original at 3; Append adds the
            // source items after the target's existing 0.
            IList<int> copy = list.GetCopy();
            copy.Add(4);
            Assert.Equal(3, list.Count);
            IList<int> target = new List<int> { 0 };
            list.Append(target);
            Assert.Equal(new[] { 0, 1, 2, 3 }, target);
            Assert.Equal(new[] { 1, 2, 3 }, list.ToArray());
            Assert.True(ExIList.InList(2, list));
            Assert.True(ExIList.ListEquals(list, new List<int> { 1, 2, 3 }));
            // This is the library's own Where; with a null source it is expected to return an
            // empty sequence.
            Assert.Equal(new[] { 2, 3 }, TorsaRen.Extend.Collections.Enumerable.Where(list, i => i > 1));
            Assert.Empty(TorsaRen.Extend.Collections.Enumerable.Where<int>(null, i => true));
            Assert.Equal(3, TorsaRen.Extend.Collections.Enumerable.ToArray(list).Length);

            Animal a = new Animal { Id = 1, Name = "甲" };
            Dog d = new Dog();
            ExClone clone = new ExClone();
            // Properties are copied from the Animal onto the Dog subtype; CompProperty holds until
            // one property differs.
            clone.CopyProperty(a, d);
            Assert.Equal("甲", d.Name);
            Assert.True(clone.CompProperty(a, d));
            d.Name = "乙";
            Assert.False(clone.CompProperty(a, d));
            Badge badge = new Badge();
            clone.CopyProperty(a, badge);
            Assert.Equal("甲", badge.Name);
        }
    }
}
