using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Reflection;

namespace Calbelia.ComponentModel
{
	/// <summary>
	/// This class provides the standard implementation for an observable object that reports changes to its properties.
	/// </summary>
	[Serializable]
	public class ObservableObject : IObservableObject, INotifyPropertyChanged
	{
		#region Constructor

		public ObservableObject()
		{
		}

		#endregion
		#region Properties & Methods

		#region PropertyChanged Event

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion
		#region VerifyPropertyName

		///<summary>
		/// Throws if this object does not have a public property
		/// with the specified name and ThrowOnInvalidPropertyName
		/// is true. This method does not exist in a Release build.
		/// </summary>
		[Conditional( "DEBUG" )]
		[DebuggerStepThrough]
		public void VerifyPropertyName( string propertyName )
		{
			if( GetType().GetProperty( propertyName ) == null )
			{
				var message = "Invalid property name: " + propertyName;

				if( ThrowOnInvalidPropertyName )
				{
					throw new Exception( message );
				}
			}
		}

		#endregion
		#region ThrowOnInvalidPropertyName

		///<summary>
		/// Returns whether an exception is thrown
		/// when an invalid property name is passed to the VerifyPropertyName method.
		/// The default value is false, but subclasses used by unit tests might
		/// override this property's getter to return true.
		/// </summary>
		protected virtual bool ThrowOnInvalidPropertyName
		{
			get { return false; }
		}

		#endregion
		#region OnPropertyChanged

		protected virtual void OnPropertyChanged( PropertyChangedEventArgs e )
		{
			var handler = PropertyChanged;

			if( handler != null )
			{
				handler( this, e );
			}
		}

		protected virtual void OnPropertyChanged( params string[] propertyNames )
		{
			var handler = PropertyChanged;

			if( handler != null )
			{
				foreach( var propertyName in propertyNames )
				{
					OnPropertyChanged( new PropertyChangedEventArgs( propertyName ) );
				}
			}
		}

		#endregion

		#endregion
	}
}
