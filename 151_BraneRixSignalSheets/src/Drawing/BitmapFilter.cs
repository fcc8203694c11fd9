// Written from its callers, from SignalCanvas's call: sharpening a copied sheet image by a 3x3 convolution
// with the part's ConvMatrix.
using System;
using System.Drawing;

namespace BraneRix.SignalSheets.Drawing
{
	public static class BitmapFilter
	{
		/// <summary>Sharpens with the centre weight nWeight and -2 on the four direct neighbours.</summary>
		public static bool Sharpen(Bitmap b, int nWeight)
		{
			var m = new ConvMatrix();
			m.Pixel = nWeight;
			m.TopMid = m.MidLeft = m.MidRight = m.BottomMid = -2;
			m.Factor = nWeight - 8;
			return Conv3x3(b, m);
		}

		public static bool Conv3x3(Bitmap b, ConvMatrix m)
		{
			if (m.Factor == 0)
				return false;
			using (var src = (Bitmap)b.Clone()) {
				int[,] w = { { m.TopLeft, m.TopMid, m.TopRight }, { m.MidLeft, m.Pixel, m.MidRight }, { m.BottomLeft, m.BottomMid, m.BottomRight } };
				for (int y = 1; y < b.Height - 1; y++)
					for (int x = 1; x < b.Width - 1; x++) {
						int r = 0, g = 0, bl = 0;
						for (int j = 0; j < 3; j++)
							for (int i = 0; i < 3; i++) {
								Color c = src.GetPixel(x + i - 1, y + j - 1);
								r += c.R * w[j, i]; g += c.G * w[j, i]; bl += c.B * w[j, i];
							}
						Func<int, int> clamp = v => Math.Min(255, Math.Max(0, v / m.Factor + m.Offset));
						b.SetPixel(x, y, Color.FromArgb(src.GetPixel(x, y).A, clamp(r), clamp(g), clamp(bl)));
					}
			}
			return true;
		}
	}
}
