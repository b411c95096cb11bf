using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace WelreLio.Sys
{
    /// <summary>
    /// Values made by a function and kept from one draw cycle to the next: a value that was not
    /// asked for during a cycle is dropped when the cycle ends.
    /// </summary>
    public class SingleCycleCache<TKey, TValue>
    {
        private readonly Func<TKey, TValue> create;
        private Dictionary<TKey, TValue> previous = new Dictionary<TKey, TValue>();
        private Dictionary<TKey, TValue> current = new Dictionary<TKey, TValue>();

        public SingleCycleCache(Func<TKey, TValue> create)
        {
            this.create = create;
        }

        public TValue Get(TKey key)
        {
            if (current.TryGetValue(key, out var value))
                return value;
            if (!previous.TryGetValue(key, out value))
                value = create(key);
            current[key] = value;
            return value;
        }

        public void BeginCycle()
        {
            current = new Dictionary<TKey, TValue>();
        }

        public void EndCycle()
        {
            previous = current;
        }
    }

    /// <summary>
    /// A SingleCycleCache that several threads may use at once.
    /// </summary>
    public class ConcurrentSingleCycleCache<TKey, TValue>
    {
        private readonly Func<TKey, TValue> create;
        private ConcurrentDictionary<TKey, TValue> previous = new ConcurrentDictionary<TKey, TValue>();
        private ConcurrentDictionary<TKey, TValue> current = new ConcurrentDictionary<TKey, TValue>();

        public ConcurrentSingleCycleCache(Func<TKey, TValue> create)
        {
            this.create = create;
        }

        public TValue Get(TKey key)
        {
            return current.GetOrAdd(key, k => previous.TryGetValue(k, out var value) ? value : create(k));
        }

        public void BeginCycle()
        {
            current = new ConcurrentDictionary<TKey, TValue>();
        }

        public void EndCycle()
        {
            previous = current;
        }
    }
}
