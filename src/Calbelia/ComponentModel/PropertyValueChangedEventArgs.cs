using System.ComponentModel;

namespace Calbelia.ComponentModel
{
	/// <summary>
	/// Property change notification that also carries the property's old and new value.
	/// </summary>
	/// <typeparam name="T">Type of the property.</typeparam>
	public class PropertyValueChangedEventArgs<T> : PropertyChangedEventArgs
	{
		public PropertyValueChangedEventArgs( string propertyName, T oldValue, T newValue )
			: base( propertyName )
		{
			OldValue = oldValue;
			NewValue = newValue;
		}

		public T OldValue { get; private set; }

		public T NewValue { get; private set; }
	}
}
