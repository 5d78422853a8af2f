/*
 * Get-or-add extension methods for any IDictionary. The overloads take a ready value, a factory, a
 * factory plus an action on existing entries, or a factory with one or two extra arguments. Each
 * short overload forwards to its counterpart with an out flag and discards that flag. Every
 * flagged overload first looks the key up with TryGetValue, produces a value only on a miss, and
 * stores it through the indexer. A produced value equal to default(TValue) is returned but never
 * stored, so the dictionary is unchanged and the flag stays false.
 */
using System.Collections.Generic;

namespace Calbelia.Collections.Generic
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Gets the value associated with the specified key from the dictionary if it exists. 
        /// If the key does not exist, it will be added.
        /// </summary>
        /// <typeparam name="TKey">Key type in the dictionary</typeparam>
        /// <typeparam name="TValue">Value type in the dictionary</typeparam>
        /// <param name="source">An instance of the dictionary.</param>
        /// <param name="key">The key of the value to get or add to the dictionary.</param>
        /// <param name="value">The value to add to the dictionary if it does not already exist.</param>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, TValue value)
        {
            bool added;
            // Forwards to the flagged overload below; dropping the added flag is the only
            // difference.
            return source.GetOrAdd(key, value, out added);
        }

        /// <summary>
        /// Gets the value associated with the specified key from the dictionary if it exists. 
        /// If the key does not exist, it will be added.
        /// </summary>
        /// <typeparam name="TKey">Key type in the dictionary</typeparam>
        /// <typeparam name="TValue">Value type in the dictionary</typeparam>
        /// <param name="source">An instance of the dictionary.</param>
        /// <param name="key">The key of the value to get or add to the dictionary.</param>
        /// <param name="value">The value to add to the dictionary if it does not already exist.</param>
        /// <param name="added">Set to true if the item was just added to the dictionary</param>
        /// <returns>The value for the specified key.</returns>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, TValue value, out bool added)
        {
            // The flag is cleared first, so both the hit path and the skipped-default path report
            // false.
            added = false;
            TValue result;
            // A hit returns the stored value and ignores the passed value. This holds even when
            // the stored value equals default(TValue), since other code can still put such entries
            // in through the indexer.
            if (source.TryGetValue(key, out result))
            {
                return result;
            }

            // We can't store a default val since we wont be able to distinguish later whether it is in
            // the map or not.
            if (Equals(default(TValue), value))
            {
                // Equals here is the static object.Equals, so null for reference types and 0 or
                // false for value types all count as default. Example with Dictionary<string,int>:
                // GetOrAdd("a", 0) returns 0 and leaves Count at 0. GetOrAdd("a", 5) then stores 5
                // with added true. A later GetOrAdd("a", 9) returns 5 with added false.
                return value;
            }

            added = true;
            // Only non-default values get here. The indexer assignment stores the value and also
            // yields it as the return value. Nothing is overwritten, because the lookup just found
            // the key absent.
            return source[key] = value;
        }

        /// <summary>
        /// Gets the value associated with the specified key from the dictionary if it exists. 
        /// If the key does not exist, the value will be created by the passed factoryMethod and then be added.
        /// </summary>
        /// <typeparam name="TKey">Key type in the dictionary</typeparam>
        /// <typeparam name="TValue">Value type in the dictionary</typeparam>
        /// <param name="source">An instance of the dictionary.</param>
        /// <param name="key">The key of the value to get or add to the dictionary.</param>
        /// <param name="factoryMethod">The factory method that will create the value to insert into the dictionary.</param>
        /// <returns>The value for the specified key.</returns>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, System.Func<TKey, TValue> factoryMethod)
        {
            bool ignoredCreated;
            // Forwards to the flagged factory overload and discards the created flag.
            return source.GetOrAdd(key, factoryMethod, out ignoredCreated);
        }

        /// <summary>
        /// Gets the value associated with the specified key from the dictionary if it exists. 
        /// If the key does not exist, the value will be created by the passed factoryMethod and then be added.
        /// </summary>
        /// <typeparam name="TKey">Key type in the dictionary</typeparam>
        /// <typeparam name="TValue">Value type in the dictionary</typeparam>
        /// <param name="source">An instance of the dictionary.</param>
        /// <param name="key">The key of the value to get or add to the dictionary.</param>
        /// <param name="factoryMethod">The factory method that will create the value to insert into the dictionary.</param>
        /// <param name="created">Set to true if the object was created through the factory method and added to the dictionary.</param>
        /// <returns>The value for the specified key.</returns>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, System.Func<TKey, TValue> factoryMethod, out bool created)
        {
            // Cleared up front so that hits and default results both leave created false.
            created = false;
            TValue result;
            if (source.TryGetValue(key, out result))
            {
                return result;
            }

            // factoryMethod runs only on a miss, at most once per call, and receives the key. A
            // null factory is therefore only touched when the key is missing. If the factory
            // throws, nothing has been stored.
            result = factoryMethod(key);
            // We can't store a default val since we wont be able to distinguish later whether it is in
            // the map or not.
            if (Equals(default(TValue), result))
            {
                // Nothing is stored, so every later miss for this key calls the factory again
                // until it returns a non-default value.
                return result;
            }

            created = true;
            // created turns true only when the dictionary really gained an entry in this call.
            return source[key] = result;
        }

        /// <summary>
        /// Gets the value associated with the specified key from the dictionary if it exists. 
        /// If the key does not exist, the value will be created by the passed factoryMethod and then be added.
        /// </summary>
        /// <typeparam name="TKey">Key type in the dictionary</typeparam>
        /// <typeparam name="TValue">Value type in the dictionary</typeparam>
        /// <param name="source">An instance of the dictionary.</param>
        /// <param name="key">The key of the value to get or add to the dictionary.</param>
        /// <param name="updateExisting">If the value already exists then perform this action.</param>
        /// <param name="factoryMethod">The factory method that will create the value to insert into the dictionary.</param>
        /// <returns>The value for the specified key.</returns>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, System.Action<TValue> updateExisting, System.Func<TKey, TValue> factoryMethod)
        {
            bool ignoredCreated;
            // Forwards to the flagged overload with the update action and discards the created
            // flag.
            return source.GetOrAdd(key, updateExisting, factoryMethod, out ignoredCreated);
        }

        /// <summary>
        /// Gets the value associated with the specified key from the dictionary if it exists. 
        /// If the key does not exist, the value will be created by the passed factoryMethod and then be added.
        /// </summary>
        /// <typeparam name="TKey">Key type in the dictionary</typeparam>
        /// <typeparam name="TValue">Value type in the dictionary</typeparam>
        /// <param name="source">An instance of the dictionary.</param>
        /// <param name="key">The key of the value to get or add to the dictionary.</param>
        /// <param name="updateExisting">If the value already exists then perform this action.</param>
        /// <param name="factoryMethod">The factory method that will create the value to insert into the dictionary.</param>
        /// <param name="created">Set to true if the object was created through the factory method and added to the dictionary.</param>
        /// <returns>The value for the specified key.</returns>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, System.Action<TValue> updateExisting, System.Func<TKey, TValue> factoryMethod, out bool created)
        {
            created = false;
            TValue result;
            if (source.TryGetValue(key, out result))
            {
                // updateExisting runs only on a hit and receives the stored value. Its effect
                // reaches the dictionary only by changing a reference-type value in place. A
                // value-type TValue arrives as a copy, and the entry is not written back. A null
                // action is allowed and skipped.
                if (updateExisting != null)
                {
                    updateExisting(result);
                }

                return result;
            }

            // On a miss, updateExisting is not called, not even on the newly created value.
            result = factoryMethod(key);
            // We can't store a default val since we wont be able to distinguish later whether it is in
            // the map or not.
            if (Equals(default(TValue), result))
            {
                // A default result is returned unstored, so the next call for this key is again a
                // miss, not an update.
                return result;
            }

            created = true;
            // Only a non-default created value is stored, and created becomes true.
            return source[key] = result;
        }

        /// <summary>
        /// Gets the value associated with the specified key from the dictionary if it exists. 
        /// If the key does not exist, the value will be created by the passed factoryMethod and then be added.
        /// </summary>
        /// <typeparam name="TKey">Key type in the dictionary</typeparam>
        /// <typeparam name="TValue">Value type in the dictionary</typeparam>
        /// <typeparam name="T1">Type of parameter to pass to factoryMethod</typeparam>
        /// <param name="source">An instance of the dictionary.</param>
        /// <param name="key">The key of the value to get or add to the dictionary.</param>
        /// <param name="t1">Parameter to pass to the factoryMethod</param>
        /// <param name="factoryMethod">The factory method that will create the value to insert into the dictionary.</param>
        /// <returns>The value for the specified key.</returns>
        public static TValue GetOrAdd<TKey, TValue, T1>(this IDictionary<TKey, TValue> source, TKey key, T1 t1, System.Func<TKey, T1, TValue> factoryMethod)
        {
            bool ignoredCreated;
            // Forwards to the flagged one-argument overload and discards the created flag.
            return source.GetOrAdd(key, t1, factoryMethod, out ignoredCreated);
        }

        /// <summary>
        /// Gets the value associated with the specified key from the dictionary if it exists. 
        /// If the key does not exist, the value will be created by the passed factoryMethod and then be added.
        /// </summary>
        /// <typeparam name="TKey">Key type in the dictionary</typeparam>
        /// <typeparam name="TValue">Value type in the dictionary</typeparam>
        /// <typeparam name="T1">Type of parameter to pass to factoryMethod</typeparam>
        /// <param name="source">An instance of the dictionary.</param>
        /// <param name="key">The key of the value to get or add to the dictionary.</param>
        /// <param name="t1">Parameter to pass to the factoryMethod</param>
        /// <param name="factoryMethod">The factory method that will create the value to insert into the dictionary.</param>
        /// <param name="created">Set to true if the object was created through the factory method and added to the dictionary.</param>
        /// <returns>The value for the specified key.</returns>
        public static TValue GetOrAdd<TKey, TValue, T1>(this IDictionary<TKey, TValue> source, TKey key, T1 t1, System.Func<TKey, T1, TValue> factoryMethod, out bool created)
        {
            created = false;
            TValue result;
            if (source.TryGetValue(key, out result))
            {
                return result;
            }

            // t1 is passed unchanged as the factory's second argument and is not used anywhere
            // else. A miss calls factoryMethod(key, t1) exactly once.
            result = factoryMethod(key, t1);
            // We can't store a default val since we wont be able to distinguish later whether it is in
            // the map or not.
            if (Equals(default(TValue), result))
            {
                // Same default rule as the other overloads: the value is returned, the dictionary
                // is untouched and created stays false.
                return result;
            }

            created = true;
            // Stores the non-default result and reports it through created.
            return source[key] = result;
        }

        /// <summary>
        /// Gets the value associated with the specified key from the dictionary if it exists. 
        /// If the key does not exist, the value will be created by the passed factoryMethod and then be added.
        /// </summary>
        /// <typeparam name="TKey">Key type in the dictionary</typeparam>
        /// <typeparam name="TValue">Value type in the dictionary</typeparam>
        /// <typeparam name="T1">Type of parameter to pass to the factoryMethod</typeparam>
        /// <typeparam name="T2">Type of second parameter to pass to the factoryMethod</typeparam>
        /// <param name="source">An instance of the dictionary.</param>
        /// <param name="key">The key of the value to get or add to the dictionary.</param>
        /// <param name="t1">Parameter to pass to the factoryMethod</param>
        /// <param name="t2">Second parameter to pass to the factoryMethod</param>
        /// <param name="factoryMethod">The factory method that will create the value to insert into the dictionary.</param>
        /// <returns>The value for the specified key.</returns>
        public static TValue GetOrAdd<TKey, TValue, T1, T2>(this IDictionary<TKey, TValue> source, TKey key, T1 t1, T2 t2, System.Func<TKey, T1, T2, TValue> factoryMethod)
        {
            bool ignoredCreated;
            // Forwards to the flagged two-argument overload and discards the created flag.
            return source.GetOrAdd(key, t1, t2, factoryMethod, out ignoredCreated);
        }

        /// <summary>
        /// Gets the value associated with the specified key from the dictionary if it exists. 
        /// If the key does not exist, the value will be created by the passed factoryMethod and then be added.
        /// </summary>
        /// <typeparam name="TKey">Key type in the dictionary</typeparam>
        /// <typeparam name="TValue">Value type in the dictionary</typeparam>
        /// <typeparam name="T1">Type of parameter to pass to the factoryMethod</typeparam>
        /// <typeparam name="T2">Type of second parameter to pass to the factoryMethod</typeparam>
        /// <param name="source">An instance of the dictionary.</param>
        /// <param name="key">The key of the value to get or add to the dictionary.</param>
        /// <param name="t1">Parameter to pass to the factoryMethod</param>
        /// <param name="t2">Second parameter to pass to the factoryMethod</param>
        /// <param name="factoryMethod">The factory method that will create the value to insert into the dictionary.</param>
        /// <param name="created">Set to true if the object was created through the factory method and added to the dictionary.</param>
        /// <returns>The value for the specified key.</returns>
        public static TValue GetOrAdd<TKey, TValue, T1, T2>(this IDictionary<TKey, TValue> source, TKey key, T1 t1, T2 t2, System.Func<TKey, T1, T2, TValue> factoryMethod, out bool created)
        {
            created = false;
            TValue result;
            if (source.TryGetValue(key, out result))
            {
                return result;
            }

            // t1 and t2 reach the factory in that order, after the key. The caller evaluates them
            // even when the key is found and the factory never runs.
            result = factoryMethod(key, t1, t2);
            // We can't store a default val since we wont be able to distinguish later whether it is in
            // the map or not.
            if (Equals(default(TValue), result))
            {
                // A default result is returned without storing it, so the factory runs again with
                // the same key and arguments on the next miss.
                return result;
            }

            created = true;
            // Stores the non-default result through the indexer and returns it, with created set
            // to true.
            return source[key] = result;
        }
    }
}
