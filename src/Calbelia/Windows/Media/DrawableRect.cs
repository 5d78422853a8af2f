/*
 * Draws a rectangular Region with rounded corners and fills it with a view of the adorned
 * element's area under the rectangle. The constructors mirror Rect's constructors.
 * RoundedDrawableRect only sets both corner radii to 5, where the base leaves them at 0 for square
 * corners. While highlighted, the rectangle animates to twice its size around the same centre.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Calbelia.Windows.Media
{

    public class DrawableRect : Region<Rect>
    {

        #region Constructors

        public DrawableRect(Size size)
            : base(new Rect(size))
        {
        }


        public DrawableRect(Point point1, Point point2)
            : base(new Rect(point1, point2))
        {
        }


        public DrawableRect(Point location, Size size)
            : base(new Rect(location, size))
        {
        }


        public DrawableRect(Point point, Vector vector)
            : base(new Rect(point, vector))
        {
        }


        public DrawableRect(double x, double y, double width, double height)
            : base(new Rect(x, y, width, height))
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// The absolute Viewbox selects exactly the Surface area of the adorned element, and
        /// Uniform stretch fits that piece into the drawn rectangle, so the content is magnified as
        /// the rectangle grows.
        /// </summary>
        public override void OnRender(UIElement adornedElement, DrawingContext drawingContext)
        {
            
            // go access the adorned element and draw it into the surface
            var brush = new VisualBrush(adornedElement)
            {
                AlignmentX = AlignmentX.Center,
                AlignmentY = AlignmentY.Center,
                Stretch = Stretch.Uniform,
                TileMode = TileMode.None,
                ViewboxUnits = BrushMappingMode.Absolute,
                Viewbox = Surface
            };

            

            if (IsHighlighted)
            {
                // Example: a Surface of (10,10,20,20) gives offsets of 10 and 10. Doubling the
                // size of a rect at the origin gives 40 by 40, and moving it to (0,0) keeps the
                // centre at (20,20).
                double xOffset = Surface.Size.Width / 2;
                double yOffset = Surface.Size.Height / 2;

                var enlargedSurface = new Rect(Surface.Size);
                enlargedSurface.Scale(2, 2);
                enlargedSurface.Location = Surface.Location - new Vector(xOffset, yOffset);

                // Animates from Surface to the enlarged rect over 200 ms, and HoldEnd keeps the
                // larger size afterwards. A new clock is created on every highlighted render.
                var animation = new RectAnimation(enlargedSurface, new Duration(TimeSpan.FromMilliseconds(200)), FillBehavior.HoldEnd);
                
                // this block creates a zoomed image when selected
                drawingContext.DrawRoundedRectangle(
                    brush: brush,
                    pen: GetRenderPen(),
                    rectangle: Surface,
                    rectangleAnimations: animation.CreateClock(),
                    radiusX: RadiusX,
                    radiusXAnimations: null,
                    radiusY: RadiusY,
                    radiusYAnimations: null);
            }
            else
            {
                drawingContext.DrawRoundedRectangle(
                    brush: brush,
                    pen: GetRenderPen(),
                    rectangle: Surface,
                    radiusX: RadiusX,
                    radiusY: RadiusY);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Corner radii in device-independent units, where 0 gives square corners.
        /// </summary>
        public double RadiusX { get; set; }
        public double RadiusY { get; set; }

        #endregion

    }

    public class RoundedDrawableRect : DrawableRect
    {
        public RoundedDrawableRect(Size size) : base(size) { Init(); }
        public RoundedDrawableRect(Point point1, Point point2) : base(point1, point2) { Init(); }
        public RoundedDrawableRect(Point location, Size size) : base(location, size) { Init(); }

        public RoundedDrawableRect(Point point, Vector vector)
            : base(point, vector) { Init(); }

        public RoundedDrawableRect(double x, double y, double width, double height)
            : base(x, y, width, height) { Init(); }

        private void Init()
        {
            RadiusX = 5;
            RadiusY = 5;
        }
    }
}
