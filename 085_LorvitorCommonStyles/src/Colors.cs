/*
 * Supplies the application's shared color palette as static properties grouped by hue, plus a
 * helper that maps a numeric index to one of four colors. Most palette entries are worked out
 * again on every access: a string from StringDecoder goes through ColorFromHtml to
 * ColorTranslator.FromHtml, and nothing is cached. IndexColor and the Default and Inactive
 * parameter properties read from those palettes. Cloud instead holds fixed translucent ARGB values
 * that are built once when the type initializes.
 */
namespace Lorvitor.CommonStyles
{
    using System.Drawing;

    public static class Colors
    {
        /// <summary>
        /// Starts from red and replaces it with the first band that matches, testing thresholds in
        /// ascending order: below 5 gives green, below 15 gives yellow and below 30 gives orange.
        /// Every bound is exclusive, so 4.9 is green, 5 is yellow, 15 is orange and 30 is red.
        /// Negative values are green. NaN fails every comparison and stays red.
        /// </summary>
        public static Color IndexColor(double index)
        {
            Color color = Colors.Red.Primary;

            // The checks must stay in ascending order. If the widest bound were tested first,
            // every value under 30 would come out orange.
            if (index < 5d)
            {
                color = Colors.Green.Primary;
            }
            else if (index < 15d)
            {
                color = Colors.Yellow.Primary;
            }
            else if (index < 30d)
            {
                color = Colors.Orange.Primary;
            }

            return color;
        }


        /// <summary>
        /// These parameter colors point at the Black palette, so changing that palette's entries
        /// changes these as well.
        /// </summary>
        public static Color DefaultParameter => Colors.Black.SixtyPercent;

        public static Color DefaultParameterText => Colors.Black.Primary;

        public static Color InactiveParameter => Colors.Black.TenPercent;

        /// <summary>
        /// Unlike the parameter colors, this hover color has its own string instead of pointing at
        /// a named palette step.
        /// </summary>
        public static Color ComboBoxItemHoverBlue => ColorFromHtml(StringDecoder.GetString(-1169683786));

        #region Obfuscated

        /// <summary>
        /// Every palette property parses through this one method. The nested classes can call it
        /// because they can see private members of Colors. Parsing runs on each read, so a string
        /// FromHtml cannot parse raises an error when the property is read, not when the type
        /// loads.
        /// </summary>
        private static Color ColorFromHtml(string html)
        {
            return ColorTranslator.FromHtml(html);
        }

        #endregion
        #region Metro Style Guide

        /// <summary>
        /// Each hue class has the same shape. Shade, Primary and five percentage steps from
        /// EightyPercent to TenPercent each have their own string, and Text forwards to Shade.
        /// </summary>
        public static class Black
        {
            /// <summary>
            /// Text has no value of its own, so pointing Shade at another string also changes Text.
            /// </summary>
            public static Color Text => Black.Shade;

            public static Color Shade => ColorFromHtml(StringDecoder.GetString(-1169684140));

            /// <summary>
            /// DefaultParameterText reads this entry.
            /// </summary>
            public static Color Primary => ColorFromHtml(StringDecoder.GetString(-1169684158));

            public static Color EightyPercent => ColorFromHtml(StringDecoder.GetString(-1169684112));

            /// <summary>
            /// DefaultParameter reads this entry.
            /// </summary>
            public static Color SixtyPercent => ColorFromHtml(StringDecoder.GetString(-1169684098));

            public static Color FortyPercent => ColorFromHtml(StringDecoder.GetString(-1169684116));

            public static Color TwentyPercent => ColorFromHtml(StringDecoder.GetString(-1169684198));

            /// <summary>
            /// InactiveParameter reads this entry.
            /// </summary>
            public static Color TenPercent => ColorFromHtml(StringDecoder.GetString(-1169684216));
        }

        public static class Blue
        {
            public static Color Text => Blue.Shade;

            public static Color Shade => ColorFromHtml(StringDecoder.GetString(-1169684170));

            public static Color Primary => ColorFromHtml(StringDecoder.GetString(-1169684188));

            public static Color EightyPercent => ColorFromHtml(StringDecoder.GetString(-1169684014));

            public static Color SixtyPercent => ColorFromHtml(StringDecoder.GetString(-1169684032));

            public static Color FortyPercent => ColorFromHtml(StringDecoder.GetString(-1169684018));

            public static Color TwentyPercent => ColorFromHtml(StringDecoder.GetString(-1169683972));

            public static Color TenPercent => ColorFromHtml(StringDecoder.GetString(-1169683990));
        }

        /// <summary>
        /// Cloud uses public static fields instead of computed properties. Each Color is built once
        /// when the type initializes and is then shared, so assigning to a field changes it for
        /// every later reader.
        /// </summary>
        public static class Cloud
        {
            /// <summary>
            /// Alpha 178 out of 255 gives about 70 percent opacity (178 / 255 ≈ 0.70). Every Cloud
            /// color uses it, the two font entries included.
            /// </summary>
            public static Color Green = Color.FromArgb(178, 95, 167, 100);

            public static Color Yellow = Color.FromArgb(178, 255, 215, 107);

            public static Color Blue = Color.FromArgb(178, 41, 182, 246);

            public static Color Red = Color.FromArgb(178, 239, 83, 80);

            public static Color WhiteFont = Color.FromArgb(178, 255, 255, 255);

            /// <summary>
            /// BlackFont uses the same partial alpha as the other Cloud colors, so drawing with it
            /// blends with whatever lies beneath.
            /// </summary>
            public static Color BlackFont = Color.FromArgb(178, 0, 0, 0);
        }

        public static class Gold
        {
            public static Color Text => Gold.Shade;

            public static Color Shade => ColorFromHtml(StringDecoder.GetString(-1169684072));

            public static Color Primary => ColorFromHtml(StringDecoder.GetString(-1169684090));

            public static Color EightyPercent => ColorFromHtml(StringDecoder.GetString(-1169684044));

            public static Color SixtyPercent => ColorFromHtml(StringDecoder.GetString(-1169684062));

            public static Color FortyPercent => ColorFromHtml(StringDecoder.GetString(-1169684400));

            public static Color TwentyPercent => ColorFromHtml(StringDecoder.GetString(-1169684386));

            public static Color TenPercent => ColorFromHtml(StringDecoder.GetString(-1169684404));
        }

        /// <summary>
        /// Gray has only the FivePercent step, with no Shade, Primary or Text. Code written against
        /// the other hue classes cannot switch to it just by changing the class name.
        /// </summary>
        public static class Gray
        {
            public static Color FivePercent => ColorFromHtml(StringDecoder.GetString(-1169684358));
        }

        public static class Green
        {
            public static Color Text => Green.Shade;

            public static Color Shade => ColorFromHtml(StringDecoder.GetString(-1169684376));

            /// <summary>
            /// IndexColor returns this for values below 5.
            /// </summary>
            public static Color Primary => ColorFromHtml(StringDecoder.GetString(-1169684458));

            public static Color EightyPercent => ColorFromHtml(StringDecoder.GetString(-1169684476));

            public static Color SixtyPercent => ColorFromHtml(StringDecoder.GetString(-1169684430));

            public static Color FortyPercent => ColorFromHtml(StringDecoder.GetString(-1169684448));

            public static Color TwentyPercent => ColorFromHtml(StringDecoder.GetString(-1169684434));

            public static Color TenPercent => ColorFromHtml(StringDecoder.GetString(-1169684260));
        }

        public static class Navy
        {
            public static Color Text => Navy.Shade;

            public static Color Shade => ColorFromHtml(StringDecoder.GetString(-1169684278));

            public static Color Primary => ColorFromHtml(StringDecoder.GetString(-1169684232));

            public static Color EightyPercent => ColorFromHtml(StringDecoder.GetString(-1169684250));

            public static Color SixtyPercent => ColorFromHtml(StringDecoder.GetString(-1169684332));

            public static Color FortyPercent => ColorFromHtml(StringDecoder.GetString(-1169684350));

            public static Color TwentyPercent => ColorFromHtml(StringDecoder.GetString(-1169684304));

            public static Color TenPercent => ColorFromHtml(StringDecoder.GetString(-1169684290));
        }

        /// <summary>
        /// LorvitorBlue has the same layout as Blue but its own strings, so the two classes share
        /// no entry.
        /// </summary>
        public static class LorvitorBlue
        {
            public static Color Text => LorvitorBlue.Shade;

            public static Color Shade => ColorFromHtml(StringDecoder.GetString(-1169684308));

            public static Color Primary => ColorFromHtml(StringDecoder.GetString(-1169683622));

            public static Color EightyPercent => ColorFromHtml(StringDecoder.GetString(-1169683640));

            public static Color SixtyPercent => ColorFromHtml(StringDecoder.GetString(-1169683594));

            public static Color FortyPercent => ColorFromHtml(StringDecoder.GetString(-1169683612));

            public static Color TwentyPercent => ColorFromHtml(StringDecoder.GetString(-1169683694));

            public static Color TenPercent => ColorFromHtml(StringDecoder.GetString(-1169683712));
        }

        public static class Orange
        {
            public static Color Text => Orange.Shade;

            public static Color Shade => ColorFromHtml(StringDecoder.GetString(-1169683698));

            /// <summary>
            /// IndexColor returns this for values from 15 up to, but not including, 30.
            /// </summary>
            public static Color Primary => ColorFromHtml(StringDecoder.GetString(-1169683652));

            public static Color EightyPercent => ColorFromHtml(StringDecoder.GetString(-1169683670));

            public static Color SixtyPercent => ColorFromHtml(StringDecoder.GetString(-1169683496));

            public static Color FortyPercent => ColorFromHtml(StringDecoder.GetString(-1169683514));

            public static Color TwentyPercent => ColorFromHtml(StringDecoder.GetString(-1169683468));

            public static Color TenPercent => ColorFromHtml(StringDecoder.GetString(-1169683486));
        }

        public static class Purple
        {
            public static Color Text => Purple.Shade;

            public static Color Shade => ColorFromHtml(StringDecoder.GetString(-1169683568));

            public static Color Primary => ColorFromHtml(StringDecoder.GetString(-1169683554));

            public static Color EightyPercent => ColorFromHtml(StringDecoder.GetString(-1169683572));

            public static Color SixtyPercent => ColorFromHtml(StringDecoder.GetString(-1169683526));

            public static Color FortyPercent => ColorFromHtml(StringDecoder.GetString(-1169683544));

            public static Color TwentyPercent => ColorFromHtml(StringDecoder.GetString(-1169683882));

            public static Color TenPercent => ColorFromHtml(StringDecoder.GetString(-1169683900));
        }

        public static class Red
        {
            public static Color Text => Red.Shade;

            public static Color Shade => ColorFromHtml(StringDecoder.GetString(-1169683854));

            /// <summary>
            /// IndexColor returns this for values of 30 and above, and for NaN.
            /// </summary>
            public static Color Primary => ColorFromHtml(StringDecoder.GetString(-1169683872));

            public static Color EightyPercent => ColorFromHtml(StringDecoder.GetString(-1169683858));

            public static Color SixtyPercent => ColorFromHtml(StringDecoder.GetString(-1169683940));

            public static Color FortyPercent => ColorFromHtml(StringDecoder.GetString(-1169683958));

            public static Color TwentyPercent => ColorFromHtml(StringDecoder.GetString(-1169683912));

            public static Color TenPercent => ColorFromHtml(StringDecoder.GetString(-1169683930));
        }

        public static class Yellow
        {
            public static Color Text => Yellow.Shade;

            public static Color Shade => ColorFromHtml(StringDecoder.GetString(-1169683756));

            /// <summary>
            /// IndexColor returns this for values from 5 up to, but not including, 15.
            /// </summary>
            public static Color Primary => ColorFromHtml(StringDecoder.GetString(-1169683774));

            public static Color EightyPercent => ColorFromHtml(StringDecoder.GetString(-1169683728));

            public static Color SixtyPercent => ColorFromHtml(StringDecoder.GetString(-1169683714));

            public static Color FortyPercent => ColorFromHtml(StringDecoder.GetString(-1169683732));

            public static Color TwentyPercent => ColorFromHtml(StringDecoder.GetString(-1169683814));

            public static Color TenPercent => ColorFromHtml(StringDecoder.GetString(-1169683832));
        }

        #endregion
    }
}
