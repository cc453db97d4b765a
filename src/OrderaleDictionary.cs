/*
 * Keeps a dictionary together with a separate key list, so entries can be looked up by key and
 * also enumerated and reordered. Add and Remove update both stores, enumeration yields keys in
 * list order, and the Move methods change only that order. RawDictionary exposes the inner
 * dictionary directly; adding or removing through it leaves the key list out of step.
 */
using System.Collections.Generic;

namespace LANNOLOR.Amelia.Tools.ImportUI
{
    public class OrderaleDictionary<TKey, TValue> : IEnumerable<TKey>
    {
        #region private members

        private readonly Dictionary<TKey, TValue> _dictionary = new Dictionary<TKey, TValue>();

        /// <summary>
        /// Key order for enumeration; it holds exactly the dictionary's keys as long as changes go
        /// through this class.
        /// </summary>
        private readonly List<TKey> _lstKeys = new List<TKey>();

        #endregion

        #region Constructor 

        public OrderaleDictionary()
        {
            
        }

        public Dictionary<TKey, TValue> RawDictionary
        {
            get { return _dictionary; }
        }

        public OrderaleDictionary(Dictionary<TKey, TValue> dictionary)
        {
            // Keys take the source dictionary's enumeration order.
            foreach (TKey key in dictionary.Keys)
            {
                _dictionary.Add(key, dictionary[key]);
                _lstKeys.Add(key);
            }
        }

        #endregion

        public void Add(TKey key ,TValue val)
        {
            // A duplicate key is ignored, so the first value and its position stay.
            if (!_dictionary.ContainsKey(key))
            {
                _dictionary.Add(key,val);
                _lstKeys.Add(key);
            }
        }

        public void Remove(TKey key)
        {
            if (_dictionary.ContainsKey(key))
            {
                _dictionary.Remove(key);
                _lstKeys.Remove(key);
            }
        }

        public TValue this[TKey key]
        {
            get
            {
                // A missing key reads as default(TValue), and setting a missing key is silently
                // ignored rather than adding it.
                if (_dictionary.ContainsKey(key))
                {
                    return _dictionary[key];
                }
                return default(TValue);
            }
            set
            {
                if (_dictionary.ContainsKey(key))
                {
                    _dictionary[key] = value;
                }
            }
        }

        public void Clear()
        {
            _dictionary.Clear();
            _lstKeys.Clear();
        }

        public void MoveUp(TKey key)
        {
            // With keys a, b, c, MoveUp(c) finds index 2, removes c and inserts it at 1, giving a,
            // c, b; the first key, or a missing key at index -1, does nothing.
            int index = _lstKeys.IndexOf(key);
            if (index > 0)
            {
                _lstKeys.Remove(key);
                _lstKeys.Insert(index-1,key);
            }
        }

        public void MoveDown(TKey key)
        {
            // With keys a, b, c, MoveDown(a) removes a and reinserts it at 1, giving b, a, c; the
            // last key or a missing key does nothing.
            int index = _lstKeys.IndexOf(key);
            if (index >= 0 && index < _lstKeys.Count-1)
            {
                _lstKeys.Remove(key);
                _lstKeys.Insert(index + 1, key);
            }
        }

        public bool ContainsKey(TKey key)
        {
            return _dictionary.ContainsKey(key);
        }

        public void MoveTop(TKey key)
        {
            if (_lstKeys.IndexOf(key) > 0)
            {
                _lstKeys.Remove(key);
                _lstKeys.Insert(0,key);
            }
        }

        public void MoveBottom(TKey key)
        {
            int index = _lstKeys.IndexOf(key);
            if (index >= 0 && index < _lstKeys.Count - 1)
            {
                _lstKeys.Remove(key);
                _lstKeys.Add(key);
            }
        }

        public IEnumerator<TKey> GetEnumerator()
        {
            // Enumerates the live key list, so adding, removing or moving keys during enumeration
            // makes the List enumerator throw.
            return _lstKeys.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
