using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Meridian.Helpers
{
    /// <summary>
    /// An icon as a COM picture object (the properties of IPictureDisp) for the extension host.
    /// The sizes are in HIMETRIC units, as OLE pictures give them.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public sealed class IconDispatch
    {
        /// <summary>PICTYPE_ICON of the OLE picture types.</summary>
        private const short PictureTypeIcon = 3;

        private readonly Icon _icon;

        public IconDispatch(Icon icon)
        {
            if (icon == null)
                throw new ArgumentNullException("icon");
            _icon = icon;
        }

        public int Handle
        {
            get { return _icon.Handle.ToInt32(); }
        }

        public int hPal
        {
            get { return 0; }
        }

        public short Type
        {
            get { return PictureTypeIcon; }
        }

        public int Width
        {
            get { return toHimetric(_icon.Width); }
        }

        public int Height
        {
            get { return toHimetric(_icon.Height); }
        }

        /// <summary>
        /// 2540 HIMETRIC units to the inch, at the screen's 96 pixels to the inch.
        /// </summary>
        private static int toHimetric(int pixels)
        {
            return (int)Math.Round(pixels * 2540.0 / 96.0);
        }
    }
}
