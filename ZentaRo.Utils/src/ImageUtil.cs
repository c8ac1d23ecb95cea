/*
 * Converts images to raw channel bytes and cuts sprite sheets into per-cell Base64 PNG strings,
 * with System.Drawing for the older paths and SkiaSharp for the newer ones. Sprite sheets are
 * opened by full resource name through EmbededUtil.GetSpecifiedLocaleStream. ImageOverlay draws
 * one Base64 image over another and returns the result as Base64.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using SkiaSharp;

namespace ZentaRo.Utils
{
    // 图片的RGB565转换工具
    public static class ImageUtil
    {
        /// <summary>
        /// 图片转RGBA格式编码
        /// </summary>
        /// <param name="image"></param>
        /// <param name="FormatbppArgb">转RGB565：2 RGB666:2.5 RGB888 :3 RGBA: 4</param>
        public static byte[] GetImageRGBA(Image image, int FormatbppArgb = 4)
        {
            byte[] values;
            int width = image.Width;
            int height = image.Height;

            // Drawing onto a 16bpp RGB565 bitmap first cuts each colour to 5/6/5 bits, and this
            // format has no alpha, so GetPixel reports every pixel as opaque.
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format16bppRgb565))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.DrawImage(image, 0, 0);
                    // Each pixel writes R, then G, B and A as FormatbppArgb allows, so 3 gives
                    // byte-per-channel RGB, not packed RGB565.
                    values = GetImageARGB(bitmap, height, width, FormatbppArgb);
                }
            }

            return values;
        }

        public static ushort ColorConvertToRGB565(Color color)
        {
            // Keeps the top 5 bits of R in bits 15–11 (mask 0xF800), the top 6 of G in bits 10–5
            // (0x07E0) and the top 5 of B in bits 4–0. White gives 0xFFFF; pure red gives 0xF800.
            return (ushort)(((color.R << 8) & 63488)
                        | ((color.G << 3) & 2016)
                        | (color.B >> 3));
        }

        /// <summary>
        /// 图片转ARGB格式
        /// </summary>
        /// <param name="source">原始图片</param>
        /// <param name="height"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        public static byte[] GetImageARGB(Bitmap source, int height, int width, int FormatbppArgb)
        {
            // One byte per channel, FormatbppArgb channels per pixel, rows top to bottom.
            byte[] values = new byte[(height) * (width) * FormatbppArgb];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Color sourceColor = source.GetPixel(x, y);
                    // Offsets use source.Width, so width must equal the bitmap's width. Example: a
                    // 2×1 image at 4 bytes per pixel fills 8 bytes, and pixel (1,0) lands at
                    // offsets 4–7.
                    values[y * source.Width * FormatbppArgb + x * FormatbppArgb] = sourceColor.R;
                    if (FormatbppArgb > 1) values[y * source.Width * FormatbppArgb + x * FormatbppArgb + 1] = sourceColor.G;
                    if (FormatbppArgb > 2) values[y * source.Width * FormatbppArgb + x * FormatbppArgb + 2] = sourceColor.B;
                    if (FormatbppArgb > 3) values[y * source.Width * FormatbppArgb + x * FormatbppArgb + 3] = sourceColor.A;
                }
            }
            return values;
        }

        public static List<string> GetSymbolBase64StrByCutImagePath(string imagePath, int columns, int rows, int baseRes, int scale)
        {
            var result = new List<string>();
            using var stream = EmbededUtil.GetSpecifiedLocaleStream(imagePath);
            using var profileImage = Image.FromStream(stream);
            // Integer division, so leftover pixels on the right and bottom are never part of any
            // cell.
            var imgW = profileImage.Width / columns;
            var imgH = profileImage.Height / rows;
            // Example: a 320×160 sheet with 8 columns and 4 rows gives 40×40 cells; baseRes 16 and
            // scale 2 make each output 32×32, 32 strings in all.
            var symbolRes = baseRes * scale;
            for (var i = 0; i < rows; i++)
            {
                for (var j = 0; j < columns; j++)
                {
                    // Cells are visited row by row, left to right, and the list keeps that order.
                    var croppedImage = new Rectangle( j * imgW, i * imgH, imgW, imgH );
                    using var imgStream = new MemoryStream();
                    using var scaledImage = new Bitmap(symbolRes, symbolRes);
                    using (var g = Graphics.FromImage(scaledImage))
                    {
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
                        g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.GammaCorrected;
                        g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                        // The whole cell is stretched into the symbolRes square, so cells that are
                        // not square change aspect ratio.
                        g.DrawImage(profileImage, new Rectangle(0, 0, symbolRes, symbolRes), croppedImage,
                            GraphicsUnit.Pixel);
                        // The PNG is saved before the Graphics is disposed, because everything
                        // drawn is already on the bitmap.
                        scaledImage.Save(imgStream, ImageFormat.Png);
                        result.Add(Convert.ToBase64String(imgStream.ToArray()));
                    }
                }

            }
            return result;
        }
        /// <summary>
        /// Same grid, cell size and row-major order as GetSymbolBase64StrByCutImagePath, drawn with
        /// SkiaSharp instead of System.Drawing.
        /// </summary>
        public static List<string> SplitImageIntoGrid(string imagePath, int columns, int rows, int baseRes, int scale)
        {
            var result = new List<string>();
            int symbolRes = baseRes * scale;

            using var stream = EmbededUtil.GetSpecifiedLocaleStream(imagePath);
            using var originalImage = SKBitmap.Decode(stream);

            int cellWidth = originalImage.Width / columns;
            int cellHeight = originalImage.Height / rows;

            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    var sourceRect = SKRectI.Create(
                        j * cellWidth,
                        i * cellHeight,
                        Math.Min(cellWidth, originalImage.Width - j * cellWidth),
                        Math.Min(cellHeight, originalImage.Height - i * cellHeight)
                    );

                    // isOpaque false keeps an alpha channel, so transparent parts of the cell stay
                    // transparent.
                    using var scaledBitmap = new SKBitmap(symbolRes, symbolRes,false);
                    using (var canvas = new SKCanvas(scaledBitmap))
                    {
                        // The canvas matrix scales the destination rectangle as well, so it is given
                        // in cell units and the final size drawn is symbolRes square.
                        canvas.SetMatrix(SKMatrix.CreateScale(
                            (float)symbolRes / cellWidth,
                            (float)symbolRes / cellHeight
                        ));
                        canvas.DrawBitmap(
                            originalImage,
                            sourceRect,
                            SKRect.Create(cellWidth, cellHeight),
                            new SKPaint { FilterQuality = SKFilterQuality.High }
                        );
                        using var image = SKImage.FromBitmap(scaledBitmap);
                        using var data = image.Encode(SKEncodedImageFormat.Png, 100);
                        using var memoryStream = new MemoryStream();
                        data.SaveTo(memoryStream);
                        // One Base64 PNG per cell, appended in grid order.
                        result.Add(Convert.ToBase64String(memoryStream.ToArray()));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Takes Base64 image data, not resource names. Invalid Base64 throws FormatException at
        /// FromBase64String.
        /// </summary>
        public static string ImageOverlay(string overlayimage, string baseImage, double opacity = 1.0, int x = 0, int y = 0)
        {
            // 将Base64字符串转换为Bitmap
            var baseBitmap = SKBitmap.Decode(Convert.FromBase64String(baseImage));
            var overlayBitmap = SKBitmap.Decode(Convert.FromBase64String(overlayimage));

   
            // The output is the size of the base image; overlay pixels outside it are clipped.
            using var surface = SKSurface.Create(new SKImageInfo(baseBitmap.Width, baseBitmap.Height));
            // 在Canvas上绘制
            var canvas = surface.Canvas;

            // 绘制底图
            canvas.DrawBitmap(baseBitmap, 0, 0);

            // 绘制叠加图
            using var paint = new SKPaint
            {
                Color = SKColors.White.WithAlpha((byte)(opacity * 255))
            };
            // The paint's alpha scales the overlay; opacity is meant to be 0–1, e.g. 0.5 gives
            // alpha 127 after the cast truncates 127.5.
            canvas.DrawBitmap(overlayBitmap, x, y, paint);

            // 保存为新的Base64字符串
            using var image = surface.Snapshot();
            using var data = image.Encode(SKEncodedImageFormat.Png, 100);
            using var memoryStream = new MemoryStream();
            data.SaveTo(memoryStream);
            // Returned as PNG in Base64, like the inputs.
            return Convert.ToBase64String(memoryStream.ToArray());
        }
    }
}
