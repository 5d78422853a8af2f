using System.Windows;
using System.Windows.Media;
using Calbelia.Windows.Documents;

namespace Calbelia.Windows.Media
{
    /// <summary>
    /// Defines a drawable.
    /// </summary>
    public interface IDrawable : IHighlightable
    {
        /// <summary>
        /// Gets or Sets an object contains user data about a drawable.
        /// </summary>
        object Tag
        {
            get;
            set;
        }

        /// <summary>
        /// Renders the drawable onto the adorned element.
        /// </summary>
        /// <param name="adornedElement">The UIElement adorned by the drawing.</param>
        /// <param name="drawingContext">The drawing context to use.</param>
        void OnRender(UIElement adornedElement, DrawingContext drawingContext);
    }
}
