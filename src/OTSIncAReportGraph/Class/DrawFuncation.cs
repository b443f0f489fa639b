/*
 * Small drawing helpers: parsing a colour string, building a 24-bit bitmap from 8-bit grey data,
 * and reading a screen pixel through gdi32.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace OTSIncAReportGraph.Class
{
    /// <summary>
    /// 绘图用的公共函数
    /// </summary>
    public static class DrawFuncation
    {
        /// <summary>
        /// "#RRGGBB"转换为Color
        /// </summary>
        public static Color colorHx16toRGB(string in_str_color)
        {
            // FromHtml also accepts named HTML colours, not only "#RRGGBB".
            return ColorTranslator.FromHtml(in_str_color);
        }
        /// <summary>
        /// 8位灰度数据(逐行)转换为Bitmap
        /// </summary>
        public static Bitmap ToGrayBitmap(byte[] in_data, int in_width, int in_height)
        {
            // in_data must hold width×height bytes row by row, with no padding between rows.
            Bitmap bitmap = new Bitmap(in_width, in_height, PixelFormat.Format24bppRgb);
            BitmapData bmpdata = bitmap.LockBits(new Rectangle(0, 0, in_width, in_height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            // The row buffer is one Stride long, a multiple of 4, so a width of 201 gives 603
            // pixel bytes plus one padding byte that stays zero; copying whole strides fills each
            // bitmap row including its padding.
            byte[] row = new byte[bmpdata.Stride];
            for (int y = 0; y < in_height; y++)
            {
                for (int x = 0; x < in_width; x++)
                {
                    byte grey = in_data[y * in_width + x];
                    // All three channels get the same value, so the blue-green-red byte order of
                    // 24bpp does not matter.
                    row[x * 3] = grey;
                    row[x * 3 + 1] = grey;
                    row[x * 3 + 2] = grey;
                }
                Marshal.Copy(row, 0, bmpdata.Scan0 + y * bmpdata.Stride, bmpdata.Stride);
            }
            bitmap.UnlockBits(bmpdata);
            return bitmap;
        }
        /// <summary>
        /// 取屏幕设备上一点的颜色(gdi32,仅Windows)
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern uint GetPixel(IntPtr hdc, int nXPos, int nYPos);
    }
}
