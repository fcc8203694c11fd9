/*
 * Sets the Reserved2 field width from the header format before handing the text to _process. The
 * width is 16 for Trackit and 32 for Legacy or any other format.
 */
using System;

namespace QuadeZo.ObtaVo.Models {
    public class Reserved2s: Descriptor {

        public Reserved2s(String descriptors, HeaderFormat format) {
            switch (format) {
                case HeaderFormat.Legacy:
                    fieldLength = 32;
                    break;

                case HeaderFormat.Trackit:
                    fieldLength = 16;
                    break;

                default:
                    fieldLength = 32;
                    break;
            }

            _process(descriptors);
        }
    }
}
