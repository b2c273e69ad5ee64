using System;
using System.Runtime.InteropServices;
using System.Drawing.Printing;

namespace caDiy3D
{
    /// <summary>
    /// Opens a printer device context through GDI to read its capabilities. Call Init before
    /// GetData and dispose to free the context.
    /// </summary>
    public class GetDeviceCapsWrapper : IDisposable
    {
        #region Native Functions

        [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
        private static extern int GetDeviceCaps(
            IntPtr hdc, // handle to DC
            int nIndex // index of capability
            );

        [DllImport("gdi32.dll", EntryPoint = "CreateDC")]
        private static extern IntPtr CreateDC(
            string lpszDriver,
            string lpszDevice,
            string lpszOutput,
            IntPtr lpInitData);

        [DllImport("gdi32.dll", EntryPoint = "DeleteDC")]
        private static extern bool DeleteDC(
            IntPtr hdc);
        #endregion

        public GetDeviceCapsWrapper()
        { }

        /// <summary>
        /// Values are the GDI GetDeviceCaps index constants passed through unchanged, so they must
        /// not be renumbered.
        /// </summary>
        public enum CommandIndex
        {
            DRIVERVERSION = 0,          // Device driver version
            TECHNOLOGY = 2,             // Device classification
            HORZSIZE = 4,               // Horizontal size in millimeters
            VERTSIZE = 6,               // Vertical size in millimeters
            HORZRES = 8,                // Horizontal width in pixels
            VERTRES = 10,               // Vertical width in pixels
            BITSPIXEL = 12,             // Number of bits per pixel
            PLANES = 14,                // Number of planes
            NUMBRUSHES = 16,            // Number of brushes the device has
            NUMPENS = 18,               // Number of pens the device has
            NUMMARKERS = 20,            // Number of markers the device has
            NUMFONTS = 22,              // Number of fonts the device has
            NUMCOLORS = 24,             // Number of colors the device supports
            PDEVICESIZE = 26,           // Size required for device descriptor
            CURVECAPS = 28,             // Curve capabilities
            LINECAPS = 30,              // Line capabilities
            POLYGONALCAPS = 32,         // Polygonal capabilities
            TEXTCAPS = 34,              // Text capabilities
            CLIPCAPS = 36,              // Clipping capabilities
            RASTERCAPS = 38,            // Bitblt capabilities
            ASPECTX = 40,               // Length of the X leg
            ASPECTY = 42,               // Length of the Y leg
            ASPECTXY = 44,              // Length of the hypotenuse
            LOGPIXELSX = 88,            // Logical pixels/inch in X
            LOGPIXELSY = 90,            // Logical pixels/inch in Y
            SIZEPALETTE = 104,          // Number of entries in physical palette
            NUMRESERVED = 106,          // Number of reserved entries in palette
            COLORRES = 108,             // Actual color resolution
            // Printing related DeviceCaps. These replace the appropriate Escapes
            PHYSICALWIDTH = 110,        // Physical Width in device units
            PHYSICALHEIGHT = 111,       // Physical Height in device units
            PHYSICALOFFSETX = 112,      // Physical Printable Area x margin
            PHYSICALOFFSETY = 113,      // Physical Printable Area y margin
            SCALINGFACTORX = 114,     // Scaling factor x
            SCALINGFACTORY = 115,     // Scaling factor y
            VREFRESH = 116,             // Current vertical refresh rate of the display device (for displays only) in Hz
            DESKTOPVERTRES = 117,       // Vertical height of entire desktop in pixels
            DESKTOPHORZRES = 118,       // Horizontal width of entire desktop in pixels
            BLTALIGNMENT = 119,          // Preferred blt alignment
            SHADEBLENDCAPS = 120,        // Shading and blending caps
            COLORMGMTCAPS = 121,        // Color Management caps
        }

        IntPtr _PrinterHandle;
        string _PrinterName;
        public bool Init(string PrinterName)
        {
            // An empty name is rejected with the same exception as null.
            if (PrinterName == null || PrinterName == "")
                throw new ArgumentNullException("PrinterName");
            _PrinterName = PrinterName;
            return InitPrinter();
        }
        public bool Init(PrinterSettings ps)
        {
            if (ps == null)
                throw new ArgumentNullException("ps");
            _PrinterName = ps.PrinterName;
            return InitPrinter();
        }
        private bool InitPrinter()
        {
            // The WINSPOOL driver name makes GDI open the named printer queue.
            var addr = CreateDC("WINSPOOL", _PrinterName, null, IntPtr.Zero);
            // On failure the stored handle is left as it was.
            if (addr == IntPtr.Zero)
                return false;
            _PrinterHandle = addr;
            return true;
        }
        public int GetData(CommandIndex ci)
        {
            if (_PrinterHandle == IntPtr.Zero)
                throw new Exception(Properties.Resources.GetDeviceCapsWrapperExceptionInputMiss);
            // What the result means depends on the index, for example LOGPIXELSX is dots per inch.
            return GetDeviceCaps(_PrinterHandle, (int)ci);
        }

        #region Dispose
        public void Dispose()
        {
            // Only a context that was actually created is deleted.
            if (_PrinterHandle != IntPtr.Zero)
                DeleteDC(_PrinterHandle);
        }
        #endregion
    }
}
