/*
 * Positions a magnifier lens window on the monitor under the mouse and works out which region of
 * the screen the lens shows. The lens rectangle (_location, _size) is kept inside the monitor
 * bounds _rect, with a margin that scales with size and zoom. The captured view is the lens size
 * divided by Zoom. Reading Location runs HandleMove, which refreshes _rect and the fit flags for
 * the cursor's monitor, steps the lens pixel by pixel according to the tokens CursorArea builds,
 * and finally applies HandleEdgeSync. The Location setter clamps or centres each requested
 * position, and HandleMove feeds its steps through it.
 */
using System;
using System.Drawing;

using System.Windows.Forms;

namespace Magnifier.Positioning
{
    /// <summary>
    /// Most properties recompute from _size, Zoom, _rect and the live cursor on every read; only
    /// _location, _cursorLocation, _rect and the two fit flags carry state between calls.
    /// </summary>
    public class MagnifierViewport
    {
       //used to track cursor movement

        const int _offset = 5;

        /// <summary>
        /// Last cursor position HandleMove acted on; it starts at (0, 0), and while the cursor
        /// stays where it was HandleMove returns at once.
        /// </summary>
        private Point _cursorLocation;//cursor location

        /// <summary>
        /// Starts as the primary screen; HandleMove replaces it with the bounds of whichever
        /// monitor holds the cursor.
        /// </summary>
        private Rectangle _rect;// bounds of current monitor

        private Point _location;//loupe location


        //calculated properties
        private bool _synced;
        /// <summary>
        /// This flag and _synced are set only by SetLensSize: true when the lens plus two margins
        /// is taller (or, for _synced, wider) than the monitor on that axis.
        /// </summary>
        private bool _syncedVert;
        /// <summary>
        /// Set by SetCursorOffset and added to OffsetCenterPosition.
        /// </summary>
        private Point _cursorOffset;
        private Size _size;


        //global properties
        public float Zoom;


        /// <summary>
        /// Built from the stored fields without running HandleMove, so it does not move the lens.
        /// </summary>
        public Rectangle LensBounds
        {
            get
            {
                return new Rectangle(_location, _size);
            }
        }

        /// <summary>
        /// Zoom and location are stored as given; location is not clamped until the Location setter
        /// runs.
        /// </summary>
        public MagnifierViewport(float zoom,Point location,Size size)
        {
            Zoom = zoom;

            _location = location;

            _rect = Screen.PrimaryScreen.Bounds;

            // Must run after Zoom and _rect are set, because MarginSize and the fit test read
            // them.
            SetLensSize(size);
        }

        public Size ScreenSize
        {
            get
            {
                return _rect.Size;
            }
        }

        private Point LowerBound
        {
            get
            {
                return _rect.Location;
            }
        }

        private Point UpperBound
        {
           get
            {
                return new Point(_rect.Right, _rect.Bottom);
          }
        }

        private Point LowerMouseBound
        {
            get
            {
                return  LowerBound;
            }
        }

        private Point UpperMouseBound
        {
           get
            {
                // Largest top-left a view of ViewSize can have and still end inside the monitor; a
                // 1920x1080 monitor at the origin with a 250x250 view gives (1670, 830).
                return UpperBound- ViewSize;
          }
        }

        public Point OffsetCenterPosition
        {
            get
            {
                // Half the view size, rounded, plus the cursor offset; a 250x250 view with no
                // offset gives (125, 125).
                return new Point((int)Math.Round( ViewSize.Width / 2.0), (int)Math.Round(ViewSize.Height / 2.0)) + (Size)_cursorOffset;
            }
        }

        public Point CursorCenteredPosition
        {
            get
            {
                Point location;
                Size size = ViewSize;

                location =new Point((int)Math.Round(size.Width / 2.0), (int)Math.Round(ViewSize.Height / 2.0));

                // Top-left of a view centred on the cursor; cursor (1000, 600) with a 250x250 view
                // gives (875, 475). The result may lie outside the monitor.
                return Cursor.Position - (Size)location;
            }
        }

        public Point ClampedCursorPosition
        {
            get
            {
                // Each axis is clamped on its own into LowerMouseBound..UpperMouseBound so the
                // view stays on the monitor; cursor (10, 10) gives raw (-115, -115), clamped to
                // (0, 0).
                Point raw = CursorCenteredPosition;

                if (raw.X < LowerMouseBound.X)
                {
                    raw.X = LowerMouseBound.X;
                }
                else if (raw.X > UpperMouseBound.X)
                {
                    raw.X = UpperMouseBound.X;
                }

                if (raw.Y < LowerMouseBound.Y)
                {
                    raw.Y = LowerMouseBound.Y;
                }
                else if (raw.Y > UpperMouseBound.Y)
                {
                    raw.Y = UpperMouseBound.Y;
                }

                return raw;
            }
        }
        
        public Point CursorFollowPosition
        {
            get
            {
                Point offLocation =new Point(0,0);
                Point mouse = Cursor.Position;

                // Finds where the cursor falls inside the clamped view. Away from the edges the
                // offset stays zero and the result is the view centre. Within half a view of an
                // edge, the offset is the cursor's distance past the point where clamping starts.
                // With a 250x250 view on a 1920-wide monitor, mouse X 1900 is 105 past 1795,
                // giving 125 + 105 = 230, which equals 1900 - 1670.
                if (mouse.X < LowerMouseBound.X + ViewSize.Width / 2)
                {
                     offLocation.X =mouse.X - (LowerMouseBound.X + ViewSize.Width / 2);
                }
                else if (mouse.X > UpperMouseBound.X + ViewSize.Width / 2)
                {
                     offLocation.X =mouse.X - (UpperMouseBound.X + ViewSize.Width / 2);
                }



                if (mouse.Y < LowerMouseBound.Y + ViewSize.Height / 2)
                {
                     offLocation.Y =mouse.Y - (LowerMouseBound.Y + ViewSize.Height / 2);
                }
                else if (mouse.Y > UpperMouseBound.Y + ViewSize.Height / 2)
                {
                     offLocation.Y =mouse.Y - (UpperMouseBound.Y + ViewSize.Height / 2);
                }

                return OffsetCenterPosition + (Size)offLocation;
            }
        }
        public Size ViewSize
        {
            get
            {
                // A 500x500 lens at Zoom 2 captures 250x250, so a higher zoom captures a smaller
                // area.
                return new Size((int)Math.Round(_size.Width / Zoom), (int)Math.Round(_size.Height / Zoom));
            }
        }


        public Rectangle ViewBounds
        {
            get
            {
                return new Rectangle(new Point(0, 0), ViewSize);
            }
        }
        

        public void SetLensSize(Size size)
        {
            // The flags below depend on both the new size and the current _rect.
            _size = size;

            // Synced means the lens plus a margin on both sides does not fit. The setter then
            // centres that axis, and HandleEdgeSync leaves it alone.
            if (_size.Width + MarginSize.Width * 2 > UpperBound.X - LowerBound.X)
            {
                _synced = true;
            }
            else
            {
                _synced = false;
            }
            // A 500-high lens at Zoom 2 has margin 147 and needs 500 + 294 = 794 pixels, so a
            // 1080-high monitor leaves _syncedVert false.
            if (_size.Height + MarginSize.Height * 2 > UpperBound.Y - LowerBound.Y)
            {
                _syncedVert = true;
            }
            else
            {
                _syncedVert = false;
            }
        }

        public void SetCursorOffset(int x,int y)
        {
            _cursorOffset = new Point(x,y);
        }

        private Size  MarginSize
        {
            get
            {
                // Lens size divided by 1.7 times Zoom, rounded; 500 at Zoom 2 gives 500 / 3.4 =
                // 147.06, so 147. The setter keeps one margin to the monitor edge, HandleEdgeSync
                // two.
                return new Size((int)Math.Round(_size.Width / (Zoom * 1.7)), (int)Math.Round(_size.Height / (Zoom * 1.7)));
            }
        }

        /// <summary>
        /// For each axis that fits, if the cursor area holds the side token and the lens is closer
        /// than two margins to that monitor edge, the lens is pushed back to exactly two margins.
        /// It writes _location directly, bypassing the setter. With margin 147 and left edge 0, an
        /// X below 294 becomes 294.
        /// </summary>
        private void HandleEdgeSync()
        {
            if (!_synced)
            {
                if (CursorArea().Contains(a.o.ci()))
                {
                    if (_location.X - MarginSize.Width * 2 < LowerBound.X)
                    {
                        _location.X = LowerBound.X + MarginSize.Width * 2;
                    }
                }
                if (CursorArea().Contains(a.o.cj()))
                {
                    if (_location.X + _size.Width + MarginSize.Width * 2 > UpperBound.X)
                    {
                        _location.X = UpperBound.X - _size.Width - MarginSize.Width * 2;
                    }
                }
            }
            if (!_syncedVert)
            {
                if (CursorArea().Contains(a.o.ck()))
                {
                    if (_location.Y - MarginSize.Height * 2 < LowerBound.Y)
                    {
                        _location.Y = LowerBound.Y + MarginSize.Height * 2;
                    }
                }
                if (CursorArea().Contains(a.o.cl()))
                {
                    if (_location.Y + _size.Height + MarginSize.Height * 2 > UpperBound.Y)
                    {
                        _location.Y = UpperBound.Y - _size.Height - MarginSize.Height * 2;
                    }
                }
            }
        }
        /// <summary>
        /// Reading has side effects: the getter runs HandleMove first, so each read may move the
        /// lens.
        /// </summary>
        public Point Location
        {
            get
            {
                HandleMove();
                return _location;
            }

            set
            {
                
                // On an axis that does not fit, the lens is centred and value is ignored.
                // Otherwise value is clamped so one margin stays between the lens and the monitor
                // edge. With margin 147, a monitor spanning 0..1920 and width 500, X 100 becomes
                // 147 and X 1400 becomes 1920 - 500 - 147 = 1273.
                if(_synced )
                {
                    _location.X = (int)Math.Round((UpperBound.X + LowerBound.X) / 2.0 - _size.Width / 2.0);
                }else
                {
                    if(value.X  - MarginSize.Width < LowerBound.X)
                    {
                       _location.X = LowerBound.X + MarginSize.Width;
                    }else if( value.X + _size.Width + MarginSize.Width > UpperBound.X )
                    {
                        _location.X = UpperBound.X - _size.Width - MarginSize.Width;
                   }else
                    {
                        _location.X = value.X;
                    }
                }
                if(_syncedVert)
                {
                    _location.Y = (int)Math.Round((UpperBound.Y + LowerBound.Y) / 2.0 - _size.Height / 2.0);
                }
                else
                {
                    if (value.Y - MarginSize.Height < LowerBound.Y)
                    {
                        _location.Y = LowerBound.Y + MarginSize.Height;
                    }
                    else if (value.Y + _size.Height + MarginSize.Height > UpperBound.Y)
                    {
                        _location.Y = UpperBound.Y - _size.Height - MarginSize.Height;
                    }
                    else
                    {
                        _location.Y = value.Y;
                    }
               }
            }
        }

        private void HandleMove()
        {
            if(_cursorLocation==Cursor.Position)
            {
             return ;
            }

            _cursorLocation = Cursor.Position;

            _rect =  Screen.FromPoint(Cursor.Position).Bounds;
            // The fit flags follow the cursor's monitor.
            SetLensSize(_size);


            string area = CursorArea();

           
            Point newLocation = default (Point);
            // Each pass steps the lens one pixel per axis, with the direction picked from the side
            // tokens. Under the a.o.cm() and a.o.cn() tokens the step goes one way, and under
            // a.o.co() and a.o.cp() the opposite way. The area is then rebuilt from the new
            // position.
            while(area.Contains(a.o.cq()) || area.Length>4)
            {
                // Starts from the position the previous pass's setter call already clamped.
                newLocation = _location;


                if (area.Contains(a.o.cm()))
                {
                    if (area.Contains(a.o.ci()))
                    {
                        newLocation.X += 1;
                    }
                    if (area.Contains(a.o.cj()))
                    {
                        newLocation.X -= 1;
                    }
                }
                if (area.Contains(a.o.cn()))
                {

                    if (area.Contains(a.o.ck()))
                    {
                        newLocation.Y += 1;
                    }

                    if (area.Contains(a.o.cl()))
                    {
                        newLocation.Y -= 1;
                    }
                }
                if (area.Contains(a.o.co()))
                {
                    if (area.Contains(a.o.ci()))
                    {
                        newLocation.X -= 1;
                    }
                    if (area.Contains(a.o.cj()))
                    {
                        newLocation.X += 1;
                    }
                }
                if (area.Contains(a.o.cp()))
                {
                    if (area.Contains(a.o.ck()))
                    {
                        newLocation.Y -= 1;
                    }

                    if (area.Contains(a.o.cl()))
                    {
                        newLocation.Y += 1;
                    }
                }

                // Goes through the setter, so the step is clamped or centred before it is stored.
                Location = newLocation;


                // Stops once the setter has changed both coordinates from the requested ones; the
                // non-short-circuit & evaluates both comparisons.
                if (_location.X != newLocation.X & _location.Y != newLocation.Y)
                {
                    break;
                }
                
                area = CursorArea();
            }



            // Applied once after the loop, using the cursor area as it then stands.
            HandleEdgeSync();
        }
        /// <summary>
        /// A 500x500 lens with margin 147 grows by one margin on every side to 794x794.
        /// </summary>
        public Rectangle InflatedLensBounds
        {
            get
            {
                Rectangle rect = LensBounds;
                rect.Inflate(MarginSize);

                return rect;
            }
        }

        /// <summary>
        /// Builds a string of tokens describing the cursor relative to the lens. It adds one
        /// horizontal and one vertical side token from a comparison with the lens centre. Then, per
        /// axis, it adds a token for lying within the inflated bounds or another for lying more
        /// than _offset pixels outside them. Inside that 5-pixel band neither token is added.
        /// </summary>
        private string CursorArea()
        {
            string direction =a.o.cr();
            Rectangle bounds = LensBounds;
            // The centre uses integer division, and the <= tests below put a cursor exactly on it
            // on the lower side.
            Point lensCenter = new Point(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
            Rectangle offsetBorder = InflatedLensBounds;

            Point cursor;
             
            cursor = Cursor.Position;

            if (cursor.X <= lensCenter.X)
            {
                direction += a.o.ci();
            }
            if (cursor.X > lensCenter.X)
            {
                direction += a.o.cj();
            }
            if (cursor.Y <= lensCenter.Y)
            {
                direction += a.o.ck();
            }
            if (cursor.Y > lensCenter.Y)
            {
                direction += a.o.cl();
            }
            
            // Rectangle.Contains checks both axes and excludes the right and bottom edges, while
            // the vertical test below checks Y alone with inclusive bounds.
            if (offsetBorder.Contains(cursor))
            {
                direction += a.o.cm();
            }
            else if (cursor.X < offsetBorder.Left - _offset || cursor.X > offsetBorder.Right + _offset)
            {
                direction += a.o.co();
            }

            if (cursor.Y >= offsetBorder.Top && cursor.Y <= offsetBorder.Bottom)
            {
                direction += a.o.cn();
            }
            else if (cursor.Y < offsetBorder.Top - _offset || cursor.Y > offsetBorder.Bottom + _offset)
            {
                direction += a.o.cp();
            }

            return direction;
        }

        
    }

}
