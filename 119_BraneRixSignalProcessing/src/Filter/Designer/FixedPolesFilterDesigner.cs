/*
 * Computes a low-pass or high-pass IIR filter of order 1, 2 or 4 from a fixed table of analog
 * prototype poles. CalcFunc checks the inputs, then LowPassMain or HighPassMain picks the poles
 * for the order and scales them by a frequency derived from the normalized cutoff. They map poles
 * and zeros into the digital plane with Complex.Blt and pad the zeros to the pole count.
 * CalcCharacteristics expands the roots into polynomials, evaluates the gain at three points and
 * fills the coefficient buffers. CalcFunc copies these into Numerator and Denumerator once the
 * gain check passes. The analog and digital root sets and the coefficient buffers are instance
 * fields reused by each Create call.
 */
using Lorvitor;
using System;
using BraneRix.SignalProcessing.Filter.Designer;

namespace BraneRix.SignalProcessing.Filter.Designer
{
    public class FixedPolesFilterDesigner : IFilterDesigner
    {
        /// <summary>
        /// Bit mask read by AddAnalogPole. CalcFunc sets it to -1 before each design.
        /// </summary>
        private int m_orderNum;
        private int m_order;
        private double m_cutoff;
        private double m_samplingRate;
        private FilterCutoffType m_cutoffType;
        private double[] m_num;
        private double[] m_denum;
        /// <summary>
        /// Gains at z = 1, at a point CalcCharacteristics derives from the cutoff, and at z = -1.
        /// They are set on each successful root expansion.
        /// </summary>
        private Complex m_DCgain;
        private Complex m_FCgain;
        private Complex m_HFgain;
        private TransferFunctionData m_transferFunction = new TransferFunctionData();
        private ZeroPoleSet m_analog = new ZeroPoleSet();
        private ZeroPoleSet m_digital = new ZeroPoleSet();
        /// <summary>
        /// Five slots hold the order + 1 coefficients for the largest accepted order, which is 4.
        /// </summary>
        private double[] m_numCoefs = new double[5];
        private double[] m_denCoefs = new double[5];

        public FixedPolesFilterDesigner(FilterCutoffType type, int order, double cutoff, double samplingRate)
        {
            CutoffType = type;
            Order = order;
            Cutoff = cutoff;
            SamplingRate = samplingRate;
        }

        /// <summary>
        /// Prototype poles grouped by order. Order n occupies (n + 1) / 2 consecutive entries
        /// starting at index n * n / 4; for example, order 4 uses entries 4 and 5. Odd orders start
        /// with an entry whose imaginary part is zero.
        /// </summary>
        private static Complex[] m_prototypes = new Complex[] {
                new Complex(-1.0, 0.0),
                new Complex(-1.10160133059, 0.636009824757),
                new Complex(-1.32267579991, 0.0),
                new Complex(-1.04740916101, 0.999264436281),
                new Complex(-1.37006783055, 0.410249717494),
                new Complex(-0.99520876435, 1.25710573945),
                new Complex(-1.50231627145, 0.0),
                new Complex(-1.38087732586, 0.717909587627),
                new Complex(-0.957676548563, 1.47112432073),
                new Complex(-1.57149040362, 0.320896374221),
                new Complex(-1.3818580976, 0.971471890712),
                new Complex(-0.930656522947, 1.66186326894),
                new Complex(-1.68436817927, 0.0),
                new Complex(-1.61203876622, 0.589244506931),
                new Complex(-1.3789032168, 1.1915667778),
                new Complex(-0.909867780623, 1.83645135304),
                new Complex(-1.7574084004, 0.272867575103),
                new Complex(-1.63693941813, 0.822795625139),
                new Complex(-1.37384121764, 1.38835657588),
                new Complex(-0.892869718847, 1.99832584364),
                new Complex(-1.85660050123, 0.0),
                new Complex(-1.80717053496, 0.512383730575),
                new Complex(-1.65239648458, 1.03138956698),
                new Complex(-1.36758830979, 1.56773371224),
                new Complex(-0.878399276161, 2.14980052431),
                new Complex(-1.92761969145, 0.241623471082),
                new Complex(-1.84219624443, 0.727257597722),
                new Complex(-1.6618102414, 1.22110021857),
                new Complex(-1.36069227838, 1.73350574267),
                new Complex(-0.865756901707, 2.29260483098)
            };

        public int Order
        {
            get
            {
                return m_order;
            }
            set
            {
                m_order = value;
            }
        }

        public double Cutoff
        {
            get
            {
                return m_cutoff;
            }
            set
            {
                m_cutoff = value;
            }
        }

        public double SamplingRate
        {
            get
            {
                return m_samplingRate;
            }
            set
            {
                m_samplingRate = value;
            }
        }

        public FilterCutoffType CutoffType
        {
            get
            {
                return m_cutoffType;
            }
            set
            {
                m_cutoffType = value;
            }
        }

        public double[] Numerator
        {
            get
            {
                return m_num;
            }
            set
            {
                m_num = value;
            }
        }

        public double[] Denumerator
        {
            get
            {
                return m_denum;
            }
            set
            {
                m_denum = value;
            }
        }

        public Complex DCGain
        {
            get
            {
                return m_DCgain;
            }
            set
            {
                m_DCgain = value;
            }
        }

        public Complex FCGain
        {
            get
            {
                return m_FCgain;
            }
            set
            {
                m_FCgain = value;
            }
        }

        public Complex HFGain
        {
            get
            {
                return m_HFgain;
            }
            set
            {
                m_HFgain = value;
            }
        }

        /// <summary>
        /// Создает фильтр
        /// </summary>
        public IFilterSpecs Create()
        {
            // Runs the checked design and returns null on failure, otherwise the FilterSpecs
            // value. The results remain available through Numerator, Denumerator and the gain
            // properties.
            return CalcFunc() ? FilterSpecs : null;
        }

        /// <summary>
        /// Проверка исходных данных и вызов расчетной функции
        /// </summary>
        private bool CalcFunc()
        {
            // Rejects cutoffs above half the sampling rate or not positive, rates below 1, and
            // orders other than 1, 2 and 4. For example, a cutoff of 600 at a rate of 1000 fails.
            if (Cutoff > (SamplingRate / 2.0) || SamplingRate < 1.0 || Cutoff <= 0.0 ||
                (Order != 1 && Order != 2 && Order != 4))
                return false;

            // Кол-во необходимых полюсов
            m_orderNum = -1;

            // Cutoff as a fraction of the sampling rate, e.g. 100 / 1000 = 0.1. The same value is
            // passed as both cutoffs, and only CalcCharacteristics reads the second one, adding it
            // to the first.
            var cutoff1 = Cutoff / SamplingRate;
            var cutoff2 = cutoff1;

            if (CutoffType == FilterCutoffType.LowPass)
            {
                if (!LowPassMain(cutoff1, cutoff2))
                    return false;
            }
            else if (CutoffType == FilterCutoffType.HighPass)
            {
                if (!HighPassMain(cutoff1, cutoff2))
                    return false;
            }
            else
            // Тип полосового или режекторного фильтра
            {
                // Band-pass and band-stop are not designed here, so Create returns null for them.
                return false;
            }

            if (!CalcCharacteristics(cutoff1, cutoff2))
                return false;

            // A low-pass with a near-zero or negative DC gain, or a high-pass with a near-zero
            // or negative high-frequency gain, counts as a failed design.
            if ((CutoffType == FilterCutoffType.HighPass ? HFGain : DCGain).Real < 1e-10)
            {
                return false;
            }

            // Keeps all order+1 numerator and order+1 denominator coefficients.
            Numerator = new double[m_digital.ZeroCount + 1];
            // Copies ZeroCount + 1 and PoleCount + 1 entries from the five-slot buffers; after
            // padding, both counts equal the order.
            Array.Copy(m_numCoefs, Numerator, Numerator.Length);
            Denumerator = new double[m_digital.PoleCount + 1];
            Array.Copy(m_denCoefs, Denumerator, Denumerator.Length);

            return true; // ready
        }

        /// <summary>
        /// Расчет характеристик фильтра
        /// </summary>
        private bool CalcCharacteristics(double coef, double cen)
        {
            // Five slots fit a degree-4 polynomial.
            Complex[] zv = new Complex[5];
            Complex[] pv = new Complex[5];

            // Fails when the roots do not combine into real coefficients, that is, when a
            // coefficient keeps an imaginary part above 1e-10.
            if (!CalcPoly(m_digital.Zeros, m_digital.ZeroCount, zv))
                return false;
            if (!CalcPoly(m_digital.Poles, m_digital.PoleCount, pv))
                return false;

            // z = 1 gives the DC gain and z = -1 the gain at half the sampling rate. The middle
            // point uses the sum of both cutoffs.
            DCGain = CalcTransferFunction(zv, m_digital.ZeroCount, pv, m_digital.PoleCount, new Complex(1.0));
            FCGain = CalcTransferFunction(zv, m_digital.ZeroCount, pv, m_digital.PoleCount, Complex.Exp(3.141592653589793 * (coef + cen)));
            HFGain = CalcTransferFunction(zv, m_digital.ZeroCount, pv, m_digital.PoleCount, new Complex(-1.0));

            // Numerator coefficients are divided by the highest denominator coefficient.
            // Denominator coefficients get the same division and are negated, so for a monic
            // expansion the top denominator entry becomes -1.
            for (int i = 0; i <= m_digital.ZeroCount; i++)
                m_numCoefs[i] = zv[i].Real / pv[m_digital.PoleCount].Real;
            for (int i = 0; i <= m_digital.PoleCount; i++)
                m_denCoefs[i] = -(pv[i].Real / pv[m_digital.PoleCount].Real);

            return true;
        }

        /// <summary>
        /// Усиление
        /// </summary>
        private Complex CalcTransferFunction(Complex[] num, int dnum, Complex[] denum, int dden, Complex eexp)
        {
            return CalcPolyatZ(num, dnum, eexp) / CalcPolyatZ(denum, dden, eexp);
        }

        /// <summary>
        /// Определяет полином в zeta точке
        /// </summary>
        private Complex CalcPolyatZ(Complex[] poly, int dpoly, Complex pt)
        {
            // Horner evaluation over coefficients stored lowest power first, running from
            // poly[dpoly] down to poly[0].
            Complex res = new Complex(0);
            for (int i = dpoly; i >= 0; i--)
                res = res * pt + poly[i];
            return res;
        }

        /// <summary>
        /// Определяет полином с корнями
        /// </summary>
        private bool CalcPoly(Complex[] roots, int num_roots, Complex[] poly)
        {
            // Starts from the constant polynomial 1 with the higher slots zeroed, then multiplies
            // in (u - root) once per root. Coefficients are stored lowest power first.
            poly[0] = 1.0;
            for (int i = 0; i < num_roots; i++)
                poly[i + 1] = 0.0;
            for (int i = 0; i < num_roots; i++)
                CalcMult(roots[i], num_roots, poly);
            for (int i = 0; i < num_roots + 1; i++)
                if (Math.Abs(poly[i].Imag) > 1e-10)
                    return false;
            return true;
        }

        /// <summary>
        /// Определяет коэффициенты полинома (u-a)*poly
        /// </summary>
        private void CalcMult(Complex a, int order, Complex[] poly)
        {
            // Multiplies in place by (u - a), working from the top so each poly[i - 1] still holds
            // its old value: [1, 0] times (u - 0.5) becomes [-0.5, 1]. Starting at order on every
            // call is harmless because the unused upper slots are zero.
            Complex minus_a = -a;
            for (int i = order; i >= 1; i--)
                poly[i] = minus_a * poly[i] + poly[i - 1];
            poly[0] = minus_a * poly[0];
        }

        /// <summary>
        /// Расчет ZPK (Zeros/poles/coefficients) для LowPass фильтров
        /// </summary>
        private bool LowPassMain(double cutoff1, double cutoff2)
        {
            // Resets the analog pole count; the digital counts are overwritten below.
            m_analog.PoleCount = 0;

            // Расчет полюсов
            int temp_index = ((Order * Order) >> 2);
            // The order's group starts at order * order / 4: index 0 for order 1, 1 for order 2
            // and 4 for order 4. An odd order first takes the single entry and steps past it.
            if ((Order & 1) > 0)
            {
                AddAnalogPole(m_prototypes[temp_index++]);
            }

            // Each step adds a table entry and the value the ! operator gives for it, then moves
            // to the next entry. Order 4 therefore adds four poles from entries 4 and 5.
            for (int i = 0; i < Order / 2; i++)
            {
                AddAnalogPole(m_prototypes[temp_index]);
                AddAnalogPole(!m_prototypes[temp_index]);
                temp_index++;
            }

            // Pre-warps the normalized cutoff as w = 2 * tan(pi * cutoff); a cutoff of 0.1 gives
            // tan(0.314) = 0.325 and w = 0.650.
            var tans = System.Math.Tan(Math.PI * cutoff1) / Math.PI;
            var w = 2 * Math.PI * tans;

            // Low-pass scaling multiplies each prototype pole by w, and the analog filter has no
            // zeros.
            for (int i = 0; i < m_analog.PoleCount; i++)
                m_analog.Poles[i] = m_analog.Poles[i] * w;

            m_analog.ZeroCount = 0;
            m_digital.PoleCount = m_analog.PoleCount;
            m_digital.ZeroCount = m_analog.ZeroCount;
            for (int i = 0; i < m_digital.PoleCount; i++)
                m_digital.Poles[i] = Complex.Blt(m_analog.Poles[i]);
            for (int i = 0; i < m_digital.ZeroCount; i++)
                m_digital.Zeros[i] = Complex.Blt(m_analog.Zeros[i]);
            // Pads the digital zeros with -1 up to the pole count, so a low-pass of order 2 ends
            // with two zeros at -1.
            while (m_digital.ZeroCount < m_digital.PoleCount)
                m_digital.Zeros[m_digital.ZeroCount++] = -1;

            return true;
        }

        /// <summary>
        /// Расчет ZPK (Zeros/poles/coefficients) для HighPass фильтров
        /// </summary>
        private bool HighPassMain(double cutoff1, double cutoff2)
        {
            m_analog.PoleCount = 0;

            // Расчет полюсов
            int temp_index = ((Order * Order) >> 2);
            if ((Order & 1) > 0)
            {
                AddAnalogPole(m_prototypes[temp_index++]);
            }

            for (int i = 0; i < Order / 2; i++)
            {
                AddAnalogPole(m_prototypes[temp_index]);
                AddAnalogPole(!m_prototypes[temp_index]);
                temp_index++;
            }

            var tans = System.Math.Tan(Math.PI * cutoff1) / Math.PI;
            var w = 2 * Math.PI * tans;

            // High-pass maps each pole p to w / p and places one analog zero at 0 for every pole,
            // so the padding below adds nothing.
            for (int i = 0; i < m_analog.PoleCount; i++)
                m_analog.Poles[i] = w / m_analog.Poles[i];
            for (int i = 0; i < m_analog.PoleCount; i++)
                m_analog.Zeros[i] = 0;
            m_analog.ZeroCount = m_analog.PoleCount;

            m_digital.PoleCount = m_analog.PoleCount;
            m_digital.ZeroCount = m_analog.ZeroCount;
            for (int i = 0; i < m_digital.PoleCount; i++)
                m_digital.Poles[i] = Complex.Blt(m_analog.Poles[i]);
            for (int i = 0; i < m_digital.ZeroCount; i++)
                m_digital.Zeros[i] = Complex.Blt(m_analog.Zeros[i]);
            while (m_digital.ZeroCount < m_digital.PoleCount)
                m_digital.Zeros[m_digital.ZeroCount++] = -1;

            return true;
        }


        /// <summary>
        /// Stores a pole only if its real part is negative and the low bit of m_orderNum is set.
        /// The shift that follows keeps -1 at -1, so with the value CalcFunc sets, every such pole
        /// is kept. Poles with a non-negative real part are skipped without shifting.
        /// </summary>
        private void AddAnalogPole(Complex p)
        {
            if (p.Real < 0.0)
            {
                if ((m_orderNum & 1) > 0)
                    m_analog.Poles[m_analog.PoleCount++] = p;
                m_orderNum >>= 1;
            }
        }

        public IFilterSpecs FilterSpecs
        {
            get
            {
                return null;
            }
        }

        internal sealed class TransferFunctionData
        {
            public double Value1;
            public double Value2;
            public double Value3;
            public double Value4;
            public double Value5;
            public double Value6;
            public double Value7;
            public double Value8;
            public double Value9;
            public double Value10;
        }

        /// <summary>
        /// Root set with up to four poles and four zeros; the counts give how many leading array
        /// entries are in use.
        /// </summary>
        internal sealed class ZeroPoleSet
        {
            public int PoleCount;
            public int ZeroCount;
            public Complex[] Poles = new Complex[4];
            public Complex[] Zeros = new Complex[4];
        }
    }
}
