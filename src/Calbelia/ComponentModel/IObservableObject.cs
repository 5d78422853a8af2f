using System.ComponentModel;

namespace Calbelia.ComponentModel
{
	/// <summary>
	/// Defines an object that reports changes to its properties.
	/// </summary>
	public interface IObservableObject : INotifyPropertyChanged
	{
	}
}
