/*
 * Lets a visual tree rooted in a HostVisual act as its own presentation source. The VisualTarget
 * created on that HostVisual serves as the composition target, and setting RootVisual attaches,
 * announces and lays out the new root.
 */
using System.Windows;
using System.Windows.Media;

namespace FenleRix.Util
{
	public class VisualTargetPresentationSource : PresentationSource
	{
		private VisualTarget _visualTarget;

		public VisualTargetPresentationSource(HostVisual hostVisual)
		{
			_visualTarget = new VisualTarget(hostVisual);
		}

		public override Visual RootVisual
		{
			get
			{
				return _visualTarget.RootVisual;
			}
			set
			{
				Visual oldRoot = _visualTarget.RootVisual;

				// Set the root visual of the VisualTarget.  This visual will
				// now be used to visually compose the scene.
				_visualTarget.RootVisual = value;

				// Tell the PresentationSource that the root visual has
				// changed.  This kicks off a bunch of stuff like the
				// Loaded event.
				RootChanged(oldRoot, value);

				// Kickoff layout...
				UIElement rootElement = value as UIElement;
				if (rootElement != null)
				{
					// The root is measured against unbounded space so it takes its desired size,
					// then arranged at that size from the origin.
					rootElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
					rootElement.Arrange(new Rect(rootElement.DesiredSize));
				}
			}
		}

		protected override CompositionTarget GetCompositionTargetCore()
		{
			return _visualTarget;
		}

		public override bool IsDisposed
		{
			get
			{
				return false;
			}
		}
	}
}
