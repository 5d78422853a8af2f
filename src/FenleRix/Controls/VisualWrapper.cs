/*
 * Lets a plain Visual, not necessarily a UIElement, sit in the element tree as this element's only
 * visual child.
 */
using System;
using System.Windows.Media;
using System.Windows;
using System.Windows.Markup;

namespace FenleRix.Controls
{
	[ContentProperty("Child")]
	public class VisualWrapper : FrameworkElement
	{
		private Visual _child;

		public Visual Child
		{
			get
			{
				return _child;
			}
			set
			{
				// The old child is detached before the new one is attached, so it can be reused
				// elsewhere and is never counted twice.
				if (_child != null)
				{
					RemoveVisualChild(_child);
				}
				_child = value;
				if (_child != null)
				{
					AddVisualChild(_child);
				}
			}
		}

		protected override Visual GetVisualChild(int index)
		{
			if (_child != null && index == 0)
			{
				return _child;
			}
			// Index 0 is valid only while a child is set, which matches a VisualChildrenCount of 1
			// or 0.
			throw new ArgumentOutOfRangeException("index");
		}

		protected override int VisualChildrenCount
		{
			get
			{
				if (_child == null)
				{
					return 0;
				}
				return 1;
			}
		}
	}
}
