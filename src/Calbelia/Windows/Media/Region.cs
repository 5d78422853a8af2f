/*
 * Base for a drawable, highlightable area over a surface of any type. It holds the surface, fixed
 * at construction, a Tag that identifies the area, the highlight flag and an optional pen, and
 * subclasses do the rendering.
 */
using System.Windows;
using System.Windows.Media;
using Calbelia.Windows.Documents;

namespace Calbelia.Windows.Media
{
    public abstract class Region<TSurface> : IDrawable, IHighlightable
    {

        #region Fields

        private readonly Pen DefaultRenderPen = new Pen(new SolidColorBrush(Colors.Green), 1.5);

        #endregion

        protected Region(TSurface surface)
        {
            Surface = surface;
        }

        #region Methods

        public abstract void OnRender(UIElement adornedElement, DrawingContext drawingContext);

        protected Pen GetRenderPen()
        {
            // Falls back to a green pen 1.5 units wide when RenderPen is null.
            return RenderPen ?? DefaultRenderPen;
        }

        #endregion

        #region Properties

        public object Tag { get; set; }

        public TSurface Surface
        {
            get;
            private set;
        }

        public bool IsHighlighted { get; set; }
        public Pen RenderPen
        {
            get;
            set;
        }

        #endregion


    }
}
