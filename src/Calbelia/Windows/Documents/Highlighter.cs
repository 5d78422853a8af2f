/*
 * An adorner that does no drawing of its own: each render pass hands the adorned element and the
 * drawing context to the drawable supplied at construction.
 */
using Calbelia.Windows.Media;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Calbelia.Windows.Documents
{
	public class Highlighter : Adorner
	{
		#region Constructors

		public Highlighter( UIElement adornedElement, IDrawable drawable )
			: base( adornedElement )
		{
			Drawable = drawable;
		}

		#endregion
		#region Properties & Methods

		#region Overrides

		protected override void OnRender( DrawingContext drawingContext )
		{
			Drawable.OnRender( AdornedElement, drawingContext );
		}

		#endregion
		#region Drawable

		/// <summary>
		/// This is set only in the constructor, and the private setter keeps it fixed for the
		/// adorner's lifetime.
		/// </summary>
		public IDrawable Drawable { get; private set; }

		#endregion

		#endregion
	}
}
