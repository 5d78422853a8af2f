/*
 * Displays a picture in Img and lays a rounded, scaled copy of every DrawableRect in Drawables
 * over it as an adorner on AdornedContainer, mapping source coordinates onto the picture as it is
 * actually laid out. Refresh rebuilds those copies and _adorners, the map from each copy to its
 * adorner, when the control or its window loads, when the control resizes and when Drawables is
 * replaced. Window-wide mouse moves set each copy's IsHighlighted flag and z-index, and a release
 * over a highlighted copy raises RegionActivated. Nothing appears before Loaded, because Refresh
 * needs laid-out sizes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Calbelia.Windows.Media;

namespace Calbelia.Windows.Documents
{
    public partial class ImageHighlighter : UserControl
    {

        #region Fields

        /// <summary>
        /// Keys are the scaled RoundedDrawableRect copies made in Refresh, not the items of
        /// Drawables. Clear empties the map before every rebuild except the first.
        /// </summary>
        private readonly Dictionary<IDrawable, Adorner> _adorners = new Dictionary<IDrawable, Adorner>();

        /// <summary>
        /// The window whose handlers OnLoaded added, so OnUnloaded can remove them.
        /// </summary>
        private Window _window;

        public static readonly DependencyProperty SourceProperty = DependencyProperty.RegisterAttached("Source",
          typeof(ImageSource), typeof(ImageHighlighter), new UIPropertyMetadata(null, OnSourceChanged));

        public static readonly DependencyProperty DrawablesProperty = DependencyProperty.RegisterAttached("Drawables",
           typeof(IEnumerable<IDrawable>), typeof(ImageHighlighter), new UIPropertyMetadata(null, OnDrawablesChanged));

        #endregion

        #region Constructors

        public ImageHighlighter()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                return;

            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        #endregion

        #region RegionActivated

        /// <summary>
        /// Value is the scaled copy that was clicked, and it carries the Tag of the item from
        /// Drawables, so handlers tell areas apart by Tag.
        /// </summary>
        public event EventHandler<EventArgs<IDrawable>> RegionActivated;

        #endregion

        #region Properties

        public ImageSource Source
        {
            get { return GetImageSource(this); }
            set { SetImageSource(this, value); }
        }

        public IEnumerable<IDrawable> Drawables
        {
            get { return GetDrawables(this); }
            set { SetDrawables(this, value); }
        }

        #endregion

        #region Methods

        public static ImageSource GetImageSource(DependencyObject obj)
        {
            return obj.GetValue(SourceProperty) as ImageSource;
        }

        public static void SetImageSource(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(SourceProperty, value);
        }

        /// <summary>
        /// A null new value is ignored, so Img keeps showing the previous picture.
        /// </summary>
        private static void OnSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var img = sender as ImageHighlighter;
            if (e.NewValue != null)
            {
                img.Img.Source = e.NewValue as ImageSource;
            }
        }

        public static IEnumerable<IDrawable> GetDrawables(DependencyObject obj)
        {
            return obj.GetValue(DrawablesProperty) as IEnumerable<IDrawable>;
        }

        public static void SetDrawables(DependencyObject obj, IEnumerable<IDrawable> value)
        {
            obj.SetValue(DrawablesProperty, value);
        }

        /// <summary>
        /// Assigning a new collection rebuilds all adorners, and assigning null leaves the current
        /// ones. Changes made inside the same collection raise nothing here, so they show only at
        /// the next resize or load.
        /// </summary>
        private static void OnDrawablesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                var ih = sender as ImageHighlighter;
                ih.Refresh(false);
            }
        }

        /// <summary>
        /// The handlers go on the window, so moves and releases anywhere in it are seen, and
        /// positions are converted to AdornedContainer coordinates to match the adorners.
        /// Refresh skips Clear while nothing exists yet. The window's Loaded and this
        /// control's SizeChanged rebuild the rectangles so they follow the final layout.
        /// OnUnloaded removes every handler added here, so loading again adds each only once.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var window = _window = Window.GetWindow(this);

            Refresh(_adorners.Count == 0);

            if (window != null)
            {
                window.MouseMove += OnMouseMove;
                window.MouseUp += OnMouseUp;
                window.Loaded += OnLayoutChanged;
            }

            this.SizeChanged += OnLayoutChanged;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_window != null)
            {
                _window.MouseMove -= OnMouseMove;
                _window.MouseUp -= OnMouseUp;
                _window.Loaded -= OnLayoutChanged;
                _window = null;
            }

            this.SizeChanged -= OnLayoutChanged;
        }

        private void OnLayoutChanged(object sender, RoutedEventArgs e)
        {
            Refresh(false);
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            var position = e.GetPosition(AdornedContainer);

            // Only DrawableRect keys are tested. Entering a rectangle sets its z-index to 1 and
            // leaving it sets 0. A rectangle the pointer stays outside is set to 0 again on every
            // move.
            foreach (var drawable in _adorners.Keys)
            {
                if (drawable is DrawableRect)
                {
                    var rect = (drawable as DrawableRect).Surface;

                    var oldHighlight = drawable.IsHighlighted;
                    var newHightlight = rect.Contains(position);

                    drawable.IsHighlighted = newHightlight;
                    var adorner = _adorners[drawable];
                  
                    if (oldHighlight != newHightlight)
                    {
                        AdornerExtensions.SetZIndex(adorner, (newHightlight) ? 1 : 0);
                    }
                    else if(newHightlight == false)
                    {
                        AdornerExtensions.SetZIndex(adorner, 0);
                    }
                }
             }
        }

        private void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            var position = e.GetPosition(AdornedContainer);

            // A rectangle is reported only if the last move highlighted it and the release point
            // is still inside it. Overlapping rectangles that both match each raise the event
            // once. A handler may replace Drawables, which rebuilds _adorners, so a copy of its keys
            // is walked.
            foreach (var drawable in new List<IDrawable>(_adorners.Keys))
            {
                if (drawable.IsHighlighted && drawable is DrawableRect)
                {
                    var rect = (drawable as DrawableRect).Surface;

                    if (rect.Contains(position))
                        RegionActivated.Raise(this, new EventArgs<IDrawable>(drawable));

                }
            }
        }

        /// <summary>
        /// Returns element's top-left corner in ancestor's coordinates, which is the offset of Img
        /// inside the grid.
        /// </summary>
        private static Point GetPosition(Visual element, Visual ancestor)
        {
            var transformToAncestor = element.TransformToAncestor(ancestor);
            return transformToAncestor.Transform(new Point(0, 0));
        }

        /// <summary>
        /// Coordinates from the source are multiplied by the actual size divided by 3.124 times the
        /// source size, then shifted by Img's offset. Example: a source width of 100 gives 312.4;
        /// with Img.ActualWidth at 156.2, xScale is 0.5, so a rect at X 40 with width 20 becomes X
        /// 20 plus offset.X, with width 10.
        /// </summary>
        private void Refresh(bool firstTime = false)
        {
            if (!firstTime)
            {
                Clear();
            }

            var offset = GetPosition(Img, AdornedContainer);

            // size of the actual image
            var actualWidth = Img.ActualWidth;
            // A zero size means Img is not laid out yet. Returning here leaves no rectangles until
            // the next refresh.
            if (actualWidth == 0) return;
            var actualHeight = Img.ActualHeight;
            if (actualHeight == 0) return;
            
            
            // natural size of the image
            var source = Source;
            if (source == null) return;
            var naturalWidth = 3.124*source.Width;
            var naturalHeight = 3.124*source.Height;

            // scales for converting natural to actual size
            var xScale = actualWidth/naturalWidth;
            var yScale = actualHeight/naturalHeight;
            if (Drawables == null)
                return;
            
            foreach (var drawable in Drawables)
            {
                if (drawable is DrawableRect)
                {
                    var rect = drawable as DrawableRect;

                    // scale original rect information to actual image size
                    var location = rect.Surface.Location;
                    var size = rect.Surface.Size;

                    location.X *= xScale;
                    location.Y *= yScale;
                    location.Offset(offset.X, offset.Y);

                    size.Width *= xScale;
                    size.Height *= yScale;
                    


                    // generate adorner
                    Add(new RoundedDrawableRect(location, size) { Tag = drawable.Tag });
                }
            }
        }

        /// <summary>
        /// Removes every adorner from the container's adorner layer, then empties the map so no
        /// stale rectangle remains.
        /// </summary>
        private void Clear()
        {
            var adorned = AdornedContainer;
            var adornerLayer = AdornerLayer.GetAdornerLayer(adorned);

            foreach (var adorner in _adorners.Values)
            {
                adornerLayer.Remove(adorner);
            }

            _adorners.Clear();
        }

        /// <summary>
        /// Wraps the drawable in a Highlighter adorner on AdornedContainer and records it so mouse
        /// handling and Clear can find it.
        /// </summary>
        private void Add(IDrawable drawable)
        {
            var adorned = AdornedContainer;
            var adornerLayer = AdornerLayer.GetAdornerLayer(adorned);
            
            var adorner = new Highlighter(adorned, drawable);
            adornerLayer.Add(adorner);

            _adorners[drawable] = adorner;
        }
        #endregion

    }

}
