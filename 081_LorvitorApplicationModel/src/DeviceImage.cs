/*
 * Builds a display image of a device from its UI plugin's large image. Download-device entries get
 * that image unchanged. Other devices get it scaled to the requested size, or kept at its own size
 * when the requested size is Size.Empty, and centred on a canvas 30 pixels wider. The result is
 * null when no plugin matches.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public static class DeviceImage
    {
        public static Image CreateDeviceImage(DeviceInformation deviceInfo, Size constrainSize)
        {
            Image deviceImage = null;

            var plugin = AppUtilities.GetDeviceUiPlugin(deviceInfo.Id);
            if (plugin != null)
            {
                if (deviceInfo is DownloadDeviceInformation)
                {
                    return plugin.LargeImage;
                }

                Size downloadImageSize = new Size(24, 24);

                Size size = constrainSize == Size.Empty ? plugin.LargeImage.Size : constrainSize;
                Image img = plugin.LargeImage;

                Size imageSize = size;

                // The canvas grows by 24 + 6 pixels; a 64x64 image gets a 94x64 canvas.
                size.Width = size.Width + downloadImageSize.Width + 6; 

                // Integer halves centre the image: 94 / 2 - 64 / 2 = 15 pixels on each side.
                Rectangle fromR = Rectangle.Truncate(new RectangleF(size.Width / 2 - imageSize.Width / 2, 0, imageSize.Width, imageSize.Height));

                deviceImage = new Bitmap(size.Width, size.Height);

                Graphics gr = Graphics.FromImage(deviceImage);

                Bitmap deviceBitmap = new Bitmap(fromR.Width, fromR.Height);
                using(Graphics grDeviceBitmap = Graphics.FromImage(deviceBitmap))
                {
                    grDeviceBitmap.SmoothingMode = SmoothingMode.HighQuality;
                    grDeviceBitmap.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    grDeviceBitmap.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    grDeviceBitmap.DrawImage(img, new Rectangle(0, 0, fromR.Width, fromR.Height));
                }

                // The scaled bitmap is drawn at its own pixel size, so the canvas adds no second
                // resampling.
                gr.DrawImageUnscaled(deviceBitmap, 

                    fromR.X, fromR.Y, fromR.Width, fromR.Height);

                gr.Dispose();
            }

            return deviceImage;
        }
    }
}
