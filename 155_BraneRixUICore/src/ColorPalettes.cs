/*
 * Serves colors from four fixed tables selected by ColorPalette: a muted natural table for
 * Default, a background table, a signal table, and a 70-entry table of grouped shades. The static
 * constructor fills all four once before first use, so every instance reads the same shared arrays
 * and the instance constructor does nothing. GetColor wraps the index around the chosen table's
 * length so callers can cycle colors without limit, and GetNumColors reports each table's size.
 */
using System.Drawing;

namespace BraneRix.UI.Core
{
    public class ColorPalettes
    {
        static Color[] _backgroundColorTable;
        static Color[] _defaultColors;
        static Color[] _defaultSignalColorTable;
        static Color[] _officeColorTable;

        static ColorPalettes()
        {
            InitializeNaturePalette();
            InitializeBackgroundColorTable();
            InitializeDefaultSignalColorsPalette();
            InitializeOfficeColorTable();
        }

        public ColorPalettes()
        {
        }

        public Color GetColor(ColorPalette palette, int index)
        {
            Color[] palleteArray = null;
            switch (palette)
            {
                case ColorPalette.BackgroundColors:
                    palleteArray = _backgroundColorTable;
                    break;
                case ColorPalette.Default:
                    palleteArray = _defaultColors;
                    break;
                case ColorPalette.DefaultSignalColors:
                    palleteArray = _defaultSignalColorTable;
                    break;
                case ColorPalette.OfficeColors:
                    palleteArray = _officeColorTable;
                    break;
            }

            int totalColors = palleteArray.GetLength(0);
            // Indices wrap. For example, index 18 in the 16-entry Default table returns entry 2,
            // and index 17 in the 17-entry background table returns entry 0.
            int mappedIndex = index % totalColors;
            return palleteArray[mappedIndex];
        }

        public int GetNumColors(ColorPalette palette)
        {
            switch (palette)
            {
                case ColorPalette.BackgroundColors:
                    return _backgroundColorTable.Length;
                case ColorPalette.Default:
                    return _defaultColors.Length;
                case ColorPalette.DefaultSignalColors:
                    return _defaultSignalColorTable.Length;
                case ColorPalette.OfficeColors:
                    return _officeColorTable.Length;
                default:
                    // A palette value not listed reports zero colors.
                    return 0;
            }
        }


        /// <summary>
        /// Fills the 16-entry table served for ColorPalette.Default, mostly muted browns, olives
        /// and greens plus one orange-red.
        /// </summary>
        private static void InitializeNaturePalette()
        {
            _defaultColors = new Color[16];
            _defaultColors[0] = Color.FromArgb(180, 175, 145);
            _defaultColors[1] = Color.FromArgb(120, 119, 70);
            _defaultColors[2] = Color.FromArgb(54, 65, 30);
            _defaultColors[3] = Color.FromArgb(50, 51, 29);
            _defaultColors[4] = Color.FromArgb(192, 48, 0);
            _defaultColors[5] = Color.FromArgb(190, 165, 135);
            _defaultColors[6] = Color.FromArgb(56, 37, 19);
            _defaultColors[7] = Color.FromArgb(54, 57, 66);
            _defaultColors[8] = Color.FromArgb(176, 204, 153);
            _defaultColors[9] = Color.FromArgb(103, 126, 82);
            _defaultColors[10] = Color.FromArgb(183, 202, 121);
            _defaultColors[11] = Color.FromArgb(137, 114, 91);
            _defaultColors[12] = Color.FromArgb(82, 54, 49);
            _defaultColors[13] = Color.FromArgb(209, 190, 145);
            _defaultColors[14] = Color.FromArgb(96, 94, 58);
            _defaultColors[15] = Color.FromArgb(77, 70, 47);
        }

        private static void InitializeOfficeColorTable()
        {
            // Ten rows of seven. Each row opens with a base color, its next five entries run from
            // light to dark, and the seventh is a separate strong accent. Since GetColor indexes
            // linearly, consecutive indices walk across a row.
            _officeColorTable = new Color[]{
                                     C(255, 255, 255),C(210, 210, 210),C(186, 186, 186),C(154, 154, 154),C(130, 130, 130),C(114, 114, 114),C(178, 14, 18),
                                     C(0, 0, 0),C(114, 114, 114),C(106, 106, 106),C(78, 78, 78),C(54, 54, 54),C(30, 30, 30),C(234, 22, 30),
                                     C(246, 234, 210),C(182, 174, 166),C(154, 150, 142),C(114, 110, 106),C(78, 74, 70),C(54, 50, 50),C(254, 186, 10),
                                     C(26, 62, 114),C(194, 206, 218),C(134, 154, 182),C(78, 106, 150),C(18, 46, 82),C(10, 30, 54),C(255, 255, 0),
                                     C(82, 122, 174),C(210, 222, 243),C(166, 186, 214),C(122, 154, 194),C(58, 86, 126),C(38, 54, 78),C(150, 214, 66),
                                     C(186, 70, 66),C(238, 206, 206),C(218, 158, 158),C(202, 114, 110),C(134, 50, 46),C(86, 34, 30),C(26, 170, 66),
                                     C(150, 182, 86),C(226, 238, 210),C(202, 218, 170),C(174, 198, 126),C(106, 130, 62),C(66, 82, 38),C(2, 178, 238),
                                     C(128, 102, 160),C(223, 216, 231),C(191, 178, 207),C(159, 140, 183),C(96, 76, 120),C(64, 51, 80),C(0, 114, 188),
                                     C(75, 172, 198),C(210, 234, 240),C(165, 213, 226),C(120, 192, 212),C(56, 129, 148),C(37, 86, 99),C(47, 54, 153),
                                     C(245, 157, 86),C(252, 230, 212),C(250, 206, 170),C(247, 181, 128),C(183, 117, 64),C(122, 78, 43),C(111, 49, 152)};
        }

        private static void InitializeDefaultSignalColorsPalette()
        {
            // All 16 entries are the same dark grey (30, 30, 30), so every index yields that
            // color.
            _defaultSignalColorTable = new Color[16];
            for (int i = 0; i < 16; i++)
            {
                _defaultSignalColorTable[i] = Color.FromArgb(30, 30, 30);
            }
        }

        private static void InitializeBackgroundColorTable()
        {
            // There are 17 entries. Entries 9 to 11 are identical near-white. Entries 13 to 15 are
            // LimeGreen with its lightness scaled from 0.5 to 0.05, 0.15 and 0.2 through
            // ColorHelper, darkest first.
            _backgroundColorTable = new Color[17];
            _backgroundColorTable[0] = Color.White;
            _backgroundColorTable[1] = Color.WhiteSmoke;
            _backgroundColorTable[2] = Color.Snow;
            _backgroundColorTable[3] = Color.GhostWhite;
            _backgroundColorTable[4] = Color.AntiqueWhite;
            _backgroundColorTable[5] = Color.FromArgb(255, 255, 180);
            _backgroundColorTable[6] = Color.FromArgb(255, 255, 190);
            _backgroundColorTable[7] = Color.FromArgb(255, 255, 200);
            _backgroundColorTable[8] = Color.LightSkyBlue;
            _backgroundColorTable[9] = Color.FromArgb(254, 254, 254);
            _backgroundColorTable[10] = Color.FromArgb(254, 254, 254);
            _backgroundColorTable[11] = Color.FromArgb(254, 254, 254);
            _backgroundColorTable[12] = Color.FromArgb(160, 160, 100); // brownish
            _backgroundColorTable[13] = ColorHelper.ModifyBrightness(Color.LimeGreen, .1);
            _backgroundColorTable[14] = ColorHelper.ModifyBrightness(Color.LimeGreen, .3);
            _backgroundColorTable[15] = ColorHelper.ModifyBrightness(Color.LimeGreen, .4);
            _backgroundColorTable[16] = Color.Black;
        }

        /// <summary>
        /// Shorthand for the office table; the three-argument FromArgb gives alpha 255.
        /// </summary>
        private static Color C(int red, int green, int blue)
        {
            return Color.FromArgb(red, green, blue);
        }
    }
}
