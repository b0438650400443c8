/*
 * Shared helpers for the split container. The static constructor measures screen DPI once and
 * records the assembly version. It sets ScaleFactor and the DpiMode band that DefaultColors uses
 * to choose image resources. Scale turns 96-DPI pixel sizes into screen sizes with that factor.
 * The other helpers test whether the mouse is over a window or element, build a unique component
 * name for a designer container, and cut single images from an image strip. They also swap two
 * marker colors in an image, and check a calling assembly's version, attribute and public key
 * against stored values.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using C1.Framework;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms.Design;

namespace C1.Win.C1SplitContainer
{
    /// <summary>
    /// The ScUtil Type
    /// </summary>
    internal static class ScUtil
    {
        /// <summary>
        /// Average of the horizontal and vertical DPI divided by 96; 1.0 on a 96 DPI screen.
        /// </summary>
        internal readonly static float ScaleFactor;
        internal readonly static DpiMode DpiMode;
        /// <summary>
        /// Version of this assembly; CheckKnownSignatures requires the caller's version to equal it
        /// exactly.
        /// </summary>
        static private Version _version;

        static ScUtil()
        {
            // Fills the two arrays that CheckSignature compares public keys against.
            _c1DocumentSignature = Convert.FromBase64String("ACQAAASAAACUAAAABgIAAAAkAABSU0ExAAQAAAEAAQAZBAEO4X2DkDa7N1a8ea4AT/hms5J2zMwJq73NOOMuG6F34SZRt907w69oV/wp334dNEJFb0mH+2+3FmQYJgBA94MbwWLcu0zu5UI24Dka1+UQFJ5an3R1QJjKL9uKKL3wvsO2MUcNMx3h2gWvilXBZVc0F270qVHVKK6ZnRa/nA==");
            _c1WinReportsSignature = Convert.FromBase64String("ACQAAASAAACUAAAABgIAAAAkAABSU0ExAAQAAAEAAQCj9mVPeOfYyTLyZq8Ubouywm33eqEbWAQu1MjEqKnAHC5zknSREVI8XM+H7HWK261vKC+l9fIIK/nQW2q2ShH67nKxitzbkQRfAz/Wcs2dgtTRZyv+HGbDcZUdv/aL5ZKuUEBc/+erOuNk4nRC8hQ5HsZJ5Q/6cUBlM5DgaxtY0Q==");
            // A device context for the whole display is opened only to read the logical pixels per
            // inch on each axis, and is released right after.
            IntPtr dc = NativeMethods.CreateDC("DISPLAY", IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            const int LOGPIXELSX = 0x058;
            const int LOGPIXELSY = 0x05A;
            int dpiX = NativeMethods.GetDeviceCaps(dc, LOGPIXELSX);
            int dpiY = NativeMethods.GetDeviceCaps(dc, LOGPIXELSY);
            NativeMethods.DeleteDC(dc);

            _version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            // Dividing the sum by 192 averages both axes against 96 DPI: 96 and 96 give 1.0, 120
            // and 120 give 1.25, 144 and 144 give 1.5.
            float f = (dpiX + dpiY) / 192f; // allow between "100%" and "125%"

            // Band limits sit halfway between the usual scale steps, so f = 1.25 and f = 1.3 both
            // give Dpi120, and anything from 2.75 up is HighDpi.
            if (f < 1.125f) DpiMode = DpiMode.Default;
            else if (f < 1.375f) DpiMode = DpiMode.Dpi120;
            else if (f < 1.75f) DpiMode = DpiMode.Dpi144;
            else if (f < 2.25f) DpiMode = DpiMode.Dpi192;
            else if (f < 2.75f) DpiMode = DpiMode.Dpi240;
            else DpiMode = DpiMode.HighDpi;

            ScaleFactor = f;
        }

        internal static int Scale(int n)
        {
            // Uses the screen factor fixed when the class was initialized.
            return Scale(n, ScaleFactor);
        }

        /// <summary>
        /// Scales an integer
        /// </summary>
        internal static int Scale(int n, float k)
        {
            // after experiments, these are the best ways to multiply an integer by a fractional number
            if (n >= 0) n = (int)(k * n + .499f);
            else n = (int)(k * n - .499f);
            // The .499 offset rounds away from zero but truncates exact halves. 11 at k = 1.25
            // gives 13.75 + .499, which becomes 14, and -11 gives -14. 1 at k = 1.5 gives 1.999,
            // which becomes 1.
            return n;
        }

        /// <summary>
        /// Checks whether an object needs to be serialized or not
        /// </summary>
        internal static bool ShouldSerializeObject(object obj)
        {
            // Returns true at the first property that is not hidden from serialization and reports
            // a value to save; an object with no such property gives false.
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(obj);
            foreach (PropertyDescriptor pd in props)
            {
                if (pd.SerializationVisibility != DesignerSerializationVisibility.Hidden && pd.ShouldSerializeValue(obj))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns whether the mouse cursor is in the parent window or not
        /// </summary>
        internal static bool IsMouseInWindow(IntPtr controlHandle)
        {
            // Starts from the window under the screen mouse position and walks up the parent chain
            // until it meets controlHandle or runs out. The mouse over any child window of the
            // control therefore also counts as inside.
            NativePoint point = new NativePoint(Control.MousePosition);
            IntPtr activeHandle = NativeMethods.WindowFromPoint(point);
            while (activeHandle != IntPtr.Zero && activeHandle != controlHandle)
                activeHandle = NativeMethods.GetParent(activeHandle);

            // A zero handle means the chain ended without meeting controlHandle.
            return activeHandle != IntPtr.Zero;
        }

        internal static bool IsElementHot(Element e)
        {
            // An element is hot only if its host is a live XView and the element is visible and
            // enabled. The mouse must also be within the host's window chain, and the host's form
            // must be visible or absent.
            bool ret = false;
            XView view = e.HostControl as XView;
            if (view != null && !view.IsDisposed && e.IsVisible && e.IsEnabled && IsMouseInWindow(view.Handle))
            {
                Form f = view.FindForm();
                if(f == null || f.Visible)
                {
                    // Cursor.Position is in screen coordinates and is converted to the view's
                    // client space before the hit test.
                    Point mouseLoc = Cursor.Position;
                    mouseLoc = view.PointToClient(mouseLoc);
                                                  
                    Rectangle renderRect = view.GetBounds(e);
                    // Margins are removed from the element bounds, honoring right-to-left layout,
                    // so the mouse over a margin does not make the element hot.
                    renderRect = e.RenderStyle.MarginsRtl.Deflate(renderRect);
                
                    ret = renderRect.Contains(mouseLoc);
                }
            }
            return ret;
        }

        /// <summary>
        /// Attempt to create a unique name for a control. Based on .NET's ComponentDesigner::CreateUniqueName method.
        /// </summary>
        internal static string CreateUniqueName(IContainer container, string proposedName)
        {
            // Null or empty input yields null.
            if (string.IsNullOrEmpty(proposedName))
                return null;

            StringBuilder stringBuilder = new StringBuilder(proposedName.Length);

            // Builds an identifier. Leading whitespace is skipped, and the first kept character
            // must be a letter or underscore. After that, letters, digits and underscores are
            // kept, whitespace is dropped, and any other character ends the scan. "split Panel-2"
            // gives "splitPanel", and "2nd" gives nothing.
            int i = 0;
            for (i = 0; i < proposedName.Length; i++)
            {
                char c = proposedName[i];
                if (stringBuilder.Length > 0)
                {
                    if (char.IsLetterOrDigit(c) || c == '_')
                    {
                        stringBuilder.Append(c);
                        continue;
                    }

                    if (char.IsWhiteSpace(c))
                        continue;

                    break;
                }
                if (!char.IsLetter(c) && c != '_')
                {
                    if (char.IsWhiteSpace(c))
                        continue;

                    break;
                }

                stringBuilder.Append(c);
            }

            // Nothing usable was found, for example when the input starts with a digit or
            // punctuation.
            if (stringBuilder.Length == 0)
                return null;

            proposedName = stringBuilder.ToString();
            string name = proposedName;
            // Each collision appends the next number and rescans every component from the start,
            // comparing site names case-insensitively. With "panel" and "Panel1" present, "panel"
            // becomes "panel1", collides again, and ends as "panel2".
            int nSuffix = 0;
            bool found;
            do
            {
                found = false;
                foreach (System.ComponentModel.IComponent comp in container.Components)
                {
                    if (string.Compare(comp.Site.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        nSuffix++;
                        name = proposedName + nSuffix.ToString();
                        found = true;
                        break;
                    }
                }
            } while (found);

            return name;
        }

        /// <summary>
        /// Returns a vertical batch image at a particular index
        /// </summary>
        internal static Image ExtractImageV(Image batchImage, int index, int count)
        {
            // Returns null when batchImage is null or index is not below count; otherwise a new
            // 32-bit premultiplied bitmap owned by the caller.
            Bitmap bmp = null;

            if (batchImage != null && index < count)
            {
                // The strip is cut into count equal rows by integer division: a 16x64 image with
                // count 4 gives 16x16 pieces, and index 2 is copied from y = 32.
                int height = batchImage.Height / count;
                int width = batchImage.Width;

                bmp = new Bitmap(width, height, PixelFormat.Format32bppPArgb);
                Graphics g = Graphics.FromImage(bmp);
                g.DrawImage(batchImage, new Rectangle(0, 0, width, height), 0, index * height, width, height, GraphicsUnit.Pixel);
                // Only the temporary Graphics is disposed; batchImage is only read.
                g.Dispose();
            }

            return bmp;
        }

        /// <summary>
        /// Returns a horizontal batch image at a particular index
        /// </summary>
        internal static Image ExtractImageH(Image batchImage, int index, int count)
        {
            Bitmap bmp = null;

            if (batchImage != null && index < count)
            {
                int height = batchImage.Height;
                // Columns instead of rows: a 64x16 strip with count 4 gives 16x16 pieces, and
                // index 1 starts at x = 16. Pixels left over by the division are never copied.
                int width = batchImage.Width / count;

                bmp = new Bitmap(width, height, PixelFormat.Format32bppPArgb);
                Graphics g = Graphics.FromImage(bmp);
                g.DrawImage(batchImage, new Rectangle(0, 0, width, height), index * width, 0, width, height, GraphicsUnit.Pixel);
                g.Dispose();
            }

            return bmp;
        }

        /// <summary>
        /// Returns a new bitmap in which every pixel that is exactly opaque pure red becomes
        /// colorRed and every exactly opaque pure blue one becomes colorBlue. All other pixels,
        /// including semi-transparent red or blue, are kept, and sourceImage itself is not written.
        /// </summary>
        internal static Image Replace2Colors(Image sourceImage, Color colorRed, Color colorBlue)
        {
            // Markers are written in the 32-bit ARGB layout that Color.ToArgb produces, so pixels
            // and replacements compare as plain ints.
            const int redColor = unchecked((int)0xFFFF0000);
            const int blueColor = unchecked((int)0xFF0000FF);

            int redArgb = colorRed.ToArgb();
            int blueArgb = colorBlue.ToArgb();

            // allocate Bitmap object
            Bitmap bmp = new Bitmap(sourceImage);
            int width = bmp.Width;
            int height = bmp.Height;
            // The bitmap is locked in its own pixel format and read as width*height ints from
            // Scan0, so the code expects 32 bits per pixel with rows stored back to back.
            BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, bmp.PixelFormat);

            // copy image data
            IntPtr p = bmpData.Scan0;
            int size = width * height;
            int[] imageData = new int[size];
            Marshal.Copy(p, imageData, 0, size);


            // replace 2 colors
            for (int i = 0; i < size; ++i)
            {
                int c = imageData[i];
                if (c == redColor)
                    imageData[i] = redArgb;
                else if (c == blueColor)
                    imageData[i] = blueArgb;
            }

            // copy back to original
            Marshal.Copy(imageData, 0, p, size);

            // free objects
            bmp.UnlockBits(bmpData);

            // The caller owns the returned bitmap.
            return bmp;
        }

        #region ** known keys/signatures
        private static readonly byte[] _c1DocumentSignature;
        private static readonly byte[] _c1WinReportsSignature;
        #endregion

        /// <summary>
        /// Returns true only when three checks pass. The caller's version must equal this
        /// assembly's, and the caller must carry an attribute whose type is named
        /// C1ProductInfoAttribute, in any namespace. Its public key must also equal one of the two
        /// stored arrays.
        /// </summary>
        internal static bool CheckKnownSignatures(Assembly callingAsm)
        {
            AssemblyName asmName = callingAsm.GetName(false);
            // version must match exactly
            if (!asmName.Version.Equals(_version))
                return false;

            //checking for compiled by C1. Any change cause alert
            // this is the fastest variant of checking at the moment
            bool isC1 = false;
            foreach (Attribute att in callingAsm.GetCustomAttributes(true))
            {
                if (att.GetType().Name == "C1ProductInfoAttribute")
                {
                    isC1 = true;
                    break;
                }
            }

            if (isC1)
            {
                byte[] key = asmName.GetPublicKey();
                if (CheckSignature(key, _c1DocumentSignature) || CheckSignature(key, _c1WinReportsSignature))
                    return true;
            }

            return false;
        }

        private static bool CheckSignature(byte[] arr, byte[] src)
        {
            // Arrays of different length never match; equal-length ones are compared eight bytes
            // per loop step, failing at the first difference.
            if (arr.Length != src.Length)
                return false;

            for (int i = 0; i < arr.Length; i += 8)
            {
                if (arr[i] != src[i] || arr[i + 1] != src[i + 1] || arr[i + 2] != src[i + 2] || arr[i + 3] != src[i + 3] ||
                    arr[i + 4] != src[i + 4] || arr[i + 5] != src[i + 5] || arr[i + 6] != src[i + 6] || arr[i + 7] != src[i + 7])
                    return false;
            }

            return true;
        }
    }
}
