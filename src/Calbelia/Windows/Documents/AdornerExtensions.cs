/*
 * Adds an extension method that changes where an adorner is stacked within the adorner layer of
 * the element it decorates.
 */
using System.Windows;
using System.Windows.Documents;
using System.Reflection;

namespace Calbelia.Windows.Documents
{
	public static class AdornerExtensions
	{
		#region SetZIndex

		public static void SetZIndex( this Adorner adorner, int zIndex )
		{
			var layer = AdornerLayer.GetAdornerLayer( adorner.AdornedElement );
			// The z-order setter is not public, so reflection looks up the non-public instance
			// method by name.
			var method = layer.GetType().GetMethod( "SetAdornerZOrder", BindingFlags.Instance | BindingFlags.NonPublic );

			method.Invoke( layer, new object[] { adorner, zIndex } );
		}

		#endregion
	}
}
