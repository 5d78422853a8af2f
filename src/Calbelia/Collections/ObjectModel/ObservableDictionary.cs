/*
 * A dictionary that reports its changes. Every add, replace, remove and clear raises
 * CollectionChanged, with the affected KeyValuePair items (a clear raises Reset), and
 * PropertyChanged for Count, Keys, Values and the indexer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Calbelia.Collections.ObjectModel
{
	/// <summary>
	/// Each mutating call changes the inner dictionary first and raises its events only afterwards,
	/// so handlers already see the new contents; a call that throws, such as Add with a key that is
	/// already present, raises nothing.
	/// </summary>
	public class ObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, INotifyCollectionChanged, INotifyPropertyChanged
	{
		/// <summary>
		/// This is the only store, and Keys and Values hand out this dictionary's own key and value
		/// views, so they follow later changes without being fetched again.
		/// </summary>
		private readonly Dictionary<TKey, TValue> _items = new Dictionary<TKey, TValue>();

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		public event PropertyChangedEventHandler PropertyChanged;

		public TValue this[ TKey key ]
		{
			get { return _items[ key ]; }
			set
			{
				TValue old;
				// An existing key gives a Replace that carries the new and the old pair and does
				// not report Count; a missing key goes through Add instead, so it raises Add and
				// Count like any other insertion.
				if( _items.TryGetValue( key, out old ) )
				{
					_items[ key ] = value;
					OnChanged( new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Replace,
						new KeyValuePair<TKey, TValue>( key, value ), new KeyValuePair<TKey, TValue>( key, old ) ), false );
				}
				else
				{
					Add( key, value );
				}
			}
		}

		public ICollection<TKey> Keys
		{
			get { return _items.Keys; }
		}

		public ICollection<TValue> Values
		{
			get { return _items.Values; }
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public void Add( TKey key, TValue value )
		{
			_items.Add( key, value );
			OnChanged( new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Add, new KeyValuePair<TKey, TValue>( key, value ) ), true );
		}

		public void Add( KeyValuePair<TKey, TValue> item )
		{
			Add( item.Key, item.Value );
		}

		public bool Remove( TKey key )
		{
			TValue value;
			// A missing key returns false before anything is touched, so no event fires.
			if( !_items.TryGetValue( key, out value ) )
				return false;

			_items.Remove( key );
			OnChanged( new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Remove, new KeyValuePair<TKey, TValue>( key, value ) ), true );
			return true;
		}

		public bool Remove( KeyValuePair<TKey, TValue> item )
		{
			// Both the key and the value must match, with values compared by their default
			// equality, so a pair whose key is present with a different value is left in place and
			// false is returned.
			return Contains( item ) && Remove( item.Key );
		}

		public void Clear()
		{
			_items.Clear();
			// Reset carries no items, and it is raised even when the dictionary was already empty.
			OnChanged( new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Reset ), true );
		}

		public bool ContainsKey( TKey key )
		{
			return _items.ContainsKey( key );
		}

		public bool Contains( KeyValuePair<TKey, TValue> item )
		{
			return ( (ICollection<KeyValuePair<TKey, TValue>>)_items ).Contains( item );
		}

		public bool TryGetValue( TKey key, out TValue value )
		{
			return _items.TryGetValue( key, out value );
		}

		public void CopyTo( KeyValuePair<TKey, TValue>[] array, int arrayIndex )
		{
			( (ICollection<KeyValuePair<TKey, TValue>>)_items ).CopyTo( array, arrayIndex );
		}

		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Raises CollectionChanged first, then PropertyChanged: Count only when countChanged is
		/// set (Add, Remove and Clear, but not Replace), and Keys, Values and Item[] every time;
		/// with no PropertyChanged subscriber it stops after the first event.
		/// </summary>
		private void OnChanged( NotifyCollectionChangedEventArgs e, bool countChanged )
		{
			// Copying each handler into a local first means a subscriber removed between the null
			// check and the call cannot leave a null to invoke.
			var collectionHandler = CollectionChanged;
			if( collectionHandler != null )
				collectionHandler( this, e );

			var propertyHandler = PropertyChanged;
			if( propertyHandler == null )
				return;

			if( countChanged )
				propertyHandler( this, new PropertyChangedEventArgs( "Count" ) );

			propertyHandler( this, new PropertyChangedEventArgs( "Keys" ) );
			propertyHandler( this, new PropertyChangedEventArgs( "Values" ) );
			// "Item[]" is the property name WPF bindings watch to refresh indexer paths such as
			// [key].
			propertyHandler( this, new PropertyChangedEventArgs( "Item[]" ) );
		}
	}
}
