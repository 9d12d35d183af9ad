/*
 * Keeps two dictionaries in step, so either key of a pair finds the other.
 */
using System.Collections.Generic;

namespace Localization
{
    /// <summary>
    /// 双向对照表
    /// Pairs looked up from either side. A key already paired keeps its first partner.
    /// </summary>
    public class HNKeyDictionary<TKey1, TKey2>
    {
        Dictionary<TKey1, TKey2> _Forward = new Dictionary<TKey1, TKey2>();
        Dictionary<TKey2, TKey1> _Backward = new Dictionary<TKey2, TKey1>();

        /// <summary>
        /// Each side is checked on its own. After Add(1,"a") and then Add(2,"a"), key 2 maps
        /// forward to "a", but "a" still maps back to 1.
        /// </summary>
        public void Add(TKey1 key1, TKey2 key2)
        {
            if (!_Forward.ContainsKey(key1))
            {
                _Forward.Add(key1, key2);
            }
            if (!_Backward.ContainsKey(key2))
            {
                _Backward.Add(key2, key1);
            }
        }

        public bool ContainsPair(TKey1 key1, TKey2 key2)
        {
            TKey2 value;
            // Only the forward side is checked, so ContainsPair(2,"a") is true in that case.
            return _Forward.TryGetValue(key1, out value) && EqualityComparer<TKey2>.Default.Equals(value, key2);
        }

        public bool ContainsKey1(TKey1 key1)
        {
            return _Forward.ContainsKey(key1);
        }

        public bool ContainsKey2(TKey2 key2)
        {
            return _Backward.ContainsKey(key2);
        }

        public TKey2 GetValueFromKey1(TKey1 key1)
        {
            // An unknown key throws KeyNotFoundException; check with ContainsKey1 first.
            return _Forward[key1];
        }

        public TKey1 GetValueFromKey2(TKey2 key2)
        {
            // An unknown key throws here too; check with ContainsKey2 first.
            return _Backward[key2];
        }

        public void Clear()
        {
            _Forward.Clear();
            _Backward.Clear();
        }
    }
}
