// Stand-in for the UnityScript runtime: its growable Array and the helpers the compiled scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        private readonly List<object> items = new List<object>();

        public Array() { }

        public Array(params object[] values) => items.AddRange(values);

        /// <summary>Growing adds null slots; shrinking drops the last ones.</summary>
        public int length
        {
            get => items.Count;
            set
            {
                while (items.Count < value) items.Add(null);
                if (items.Count > value) items.RemoveRange(value, items.Count - value);
            }
        }

        public object this[int index]
        {
            get => items[index];
            set => items[index] = value;
        }

        public IEnumerator GetEnumerator() => new Cursor(this);

        public override string ToString() => string.Join(",", items);

        /// <summary>Walks the slots by index, so a slot may be written while it is walked.</summary>
        internal class Cursor : IEnumerator
        {
            internal readonly Array array;
            internal int index = -1;

            internal Cursor(Array array) => this.array = array;

            public object Current => array[index];

            public bool MoveNext() => ++index < array.length;

            public void Reset() => index = -1;
        }
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object collection) => ((IEnumerable)collection).GetEnumerator();

        /// <summary>Writes the value into the slot the enumerator of an Array stands on.</summary>
        public static void Update(IEnumerator enumerator, object value)
        {
            if (enumerator is Array.Cursor cursor)
                cursor.array[cursor.index] = value;
        }
    }

    public static class Extensions
    {
        public static int get_length(System.Array array) => array.Length;
    }
}
