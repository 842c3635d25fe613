/*
 * Min, optimum and max sizes, defaulting to 0, 0 and Int32.MaxValue; setAll pins all three to one
 * value but leaves raw_value alone. The width and height subclasses add nothing.
 */
using System;

namespace ibex4.formattingobjects.inline {
    internal class SizingMPS {
        public int min;
        public int max;
        public int optimum;
        public int raw_value;

        public SizingMPS() {
            min = 0;
            optimum = 0;
            max = Int32.MaxValue;
        }

        public void setAll(int mps) {
            min = optimum = max = mps;
        }
    }

    internal class SizingMPS_Width : SizingMPS {
        public SizingMPS_Width() {}
    }

    internal class SizingMPS_Height : SizingMPS {
        public SizingMPS_Height() {}
    }
}
