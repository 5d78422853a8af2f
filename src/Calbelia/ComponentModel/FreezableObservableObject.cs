using System;
using System.Windows;
using System.ComponentModel;
using System.Diagnostics;

namespace Calbelia.ComponentModel
{
	/// <summary>
	/// Provides the standard base class implementation for <see cref="Freezable"/> 
	/// objects that provide property change notifications.
	/// </summary>
	/// <seealso cref="Freezable"/>
	/// <seealso cref="INotifyPropertyChanged"/>
	public abstract class FreezableObservableObject : Freezable, INotifyPropertyChanged
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="FreezableObservableObject"/> class.
		/// </summary>
		protected FreezableObservableObject()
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
			// Verify that the property name matches a real,  
			// public, instance property on this object.
			if( TypeDescriptor.GetProperties( this )[ propertyName ] == null )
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
			Raise( PropertyChanged, e );
		}

		protected virtual void OnPropertyChanged<T>( PropertyValueChangedEventArgs<T> e )
		{
			Raise( PropertyChanged, e );
		}

		protected virtual void OnPropertyChanged( params string[] propertyNames )
		{
			foreach( var propertyName in propertyNames )
			{
				OnPropertyChanged( new PropertyChangedEventArgs( propertyName ) );
			}
		}

		#endregion
		#region Raise

		void Raise( PropertyChangedEventHandler handler, PropertyChangedEventArgs e )
		{
			if( handler == null )
				return;

			handler( this, e );
		}

		#endregion

		#endregion
	}
}
