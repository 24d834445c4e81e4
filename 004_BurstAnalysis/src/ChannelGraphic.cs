/*
 * Lays out an 8 by 8 grid of channel boxes on a bitmap, fills in red the boxes whose flags are
 * set, and maps a point back to a box index. The constructor builds the box rectangles first, then
 * draws an all-empty grid once. It keeps that bitmap as the base that later calls without an image
 * start from.
 */
using System.Drawing;
using System.Drawing.Text;
namespace Burst_Analysis
{
    class ChannelGraphic
    {
        #region "define"
        private const int _CHANNEL_X_COUNT = 8;
        private const int _CHANNEL_Y_COUNT= 8;
        #endregion

        #region "properties"
        /// <summary>
        /// One rectangle per channel in row-major order, so the index is row times 8 plus column.
        /// </summary>
        private Rectangle []  _channelArea;

        private Bitmap  _initialImage;
        #endregion

        #region "read only properties"
        /// <summary>
        ///横のチャンネル数
        /// </summary>
        public int CHANNEL_X_COUNT { get { return _CHANNEL_X_COUNT; } }
        /// <summary>
        /// 縦のチャンネル数
        /// </summary>
        public int CHANNEL_Y_COUNT { get { return _CHANNEL_Y_COUNT; } }

        public int CHANNEL_COUNT { get { return _CHANNEL_X_COUNT * _CHANNEL_Y_COUNT; } }
        #endregion
        public ChannelGraphic(Bitmap image)
        {
            MakeChannelArea();

            bool[] isOn = new bool[this.CHANNEL_COUNT];
            // Drawing happens on the passed bitmap itself, so the stored base image and the
            // caller's bitmap are the same object.
            _initialImage = GetChannelImage(isOn, image);
            isOn = null;
        }

        private void MakeChannelArea()
        {
            _channelArea            =   new Rectangle[CHANNEL_COUNT];
            int         counter     =   0;
            // Boxes are 15 pixels with a 5-pixel gap, a 20-pixel pitch from (5,5): channel 9, at
            // row 1 and column 1, sits at (25,25).
            Size        boxSize     =   new Size(15, 15);
            Point       stPt        =   new Point(5, 5);
            for (int y = 0; y < _CHANNEL_Y_COUNT; y++)
            {
                for (int x = 0; x < _CHANNEL_X_COUNT; x++)
                {
                    _channelArea[counter] = new Rectangle(stPt,boxSize);
                    counter++;
                    stPt.X += 5+ boxSize.Width;
                }
                stPt.X = 5;
                stPt.Y+= 5+ boxSize.Height;
            }
        }

        /// <summary>
        /// isOn needs at least CHANNEL_COUNT entries; every box gets a 2-pixel black outline
        /// whether it is filled or not.
        /// </summary>
        public Bitmap GetChannelImage(bool[] isOn ,Bitmap image = null)
        {
            if(image==null && _initialImage == null)
            {
                return null;
            }
            if(image==null && _initialImage != null)
            {
                // A clone is drawn on, so the stored all-empty grid stays unmarked for the next
                // call.
                image   =   (Bitmap)_initialImage.Clone();
            }
            Graphics        graphics    =   Graphics.FromImage(image);
            Pen             pen         =   new Pen(Color.Black, 2);
            for (int i = 0; i < CHANNEL_COUNT;i++)
            {
                if(isOn[i])
                {
                    graphics.FillRectangle(Brushes.Red, _channelArea[i]);
                }
                graphics.DrawRectangle(pen, _channelArea[i]);
            }
            graphics.Dispose();
            pen.Dispose();
            return image;
        }





        public bool GetSelectedChannel(Point point, out int channelAreaIndex)
        {
            if (_channelArea==null)
            {
                channelAreaIndex = -1;
                return false;
            }
            int         width       =   _channelArea[0].Width;
            int         height      =   _channelArea[0].Height;
            for (int i = 0; i < CHANNEL_COUNT; i++)
            {
                // Bounds are inclusive, so box 0 covers 5 to 20 on each axis; a point in the gap,
                // such as x = 22, matches no box and yields -1.
                if (_channelArea[i].X <= point.X   && point.X <= _channelArea[i].X + width &&
                    _channelArea[i].Y <= point.Y &&   point.Y <= _channelArea[i].Y + height)
                {
                    channelAreaIndex    =    i;
                    return true;
                }
            }
            channelAreaIndex = -1;
            return false;
        }
    }
}
