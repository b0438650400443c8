using System;
using System.Drawing;

namespace C1.Win.C1SplitContainer
{
    /// <summary>
    /// The DrawHeaderEventArgs Type
    /// </summary>
    public class DrawHeaderEventArgs : EventArgs
    {
        private Graphics _Graphics;
        private Rectangle _Bounds;
        private bool _Finished;

        /// <summary>
        /// Graphics and Bounds are fixed when the args are created. Finished is the only value a
        /// handler can change, and it starts as false.
        /// </summary>
        public DrawHeaderEventArgs(Graphics graphics, Rectangle bounds)
        {
            _Graphics = graphics;
            _Bounds = bounds;
        }

        /// <summary>
        /// Gets the Graphics
        /// </summary>
        public Graphics Graphics
        {
            get { return _Graphics; }
        }

        /// <summary>
        /// Gets the Bounds
        /// </summary>
        public Rectangle Bounds
        {
            get { return _Bounds; }
        }

        /// <summary>
        /// Gets or sets the Finished
        /// </summary>
        public bool Finished
        {
            get { return _Finished; }
            set { _Finished = value; }
        }
    }

    /// <summary>
    /// The DrawSplitterEventArgs Type
    /// </summary>
    public class DrawSplitterEventArgs : EventArgs
    {
        /// <summary>
        /// The args only hold values for a handler to draw with.
        /// </summary>
        private Graphics _Graphics;
        private Rectangle _Bounds;
        private bool _Vertical;

        /// <summary>
        /// All three values are set once here and are read-only afterwards. Vertical is passed
        /// through exactly as the caller gives it.
        /// </summary>
        public DrawSplitterEventArgs(Graphics graphics, Rectangle bounds, bool vertical)
        {
            _Graphics = graphics;
            _Bounds = bounds;
            _Vertical = vertical;
        }

        /// <summary>
        /// Gets the Graphics
        /// </summary>
        public Graphics Graphics
        {
            get { return _Graphics; }
        }

        /// <summary>
        /// Gets the Bounds
        /// </summary>
        public Rectangle Bounds
        {
            get { return _Bounds; }
        }

        /// <summary>
        /// Gets the Vertical
        /// </summary>
        public bool Vertical
        {
            get { return _Vertical; }
        }
    }
}
