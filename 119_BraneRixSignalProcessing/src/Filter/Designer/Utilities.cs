using Lorvitor;
using System;

namespace BraneRix.SignalProcessing.Filter.Designer
{
    public class Utilities
    {
        public Utilities()
        {
        }

        /// <summary>
        /// Выполняет трансформацию биллинейного аргумента (bilinear transformation). 
        /// Переводит аналоговый фильтр в цифровой
        /// Обратите внимание, аналоговый фильтр должен быть нормирован в полосу до частоты Найкуиста!
        /// </summary>
        public static void BilinearTransformation(double[] numAnalog, double[] denAnalog, double samplingrate,
            out double[] numDigital, out double[] denDigital)
        {
            // Numerator and denominator must have the same length so that both expand over the
            // same (z+1) powers before normalizing.
            if (numAnalog.Length != denAnalog.Length)
            {
                throw new System.ArgumentException(Lorvitor.xyz.cg(Localization.gs.gt));
            }

            double[] aTemp = null;
            BilinearTransformation(numAnalog, samplingrate, out numDigital, out aTemp);
            BilinearTransformation(denAnalog, samplingrate, out denDigital, out aTemp);
            // Both outputs are divided by the leading denominator coefficient, so denDigital[0]
            // becomes 1.
            SignalProcessingIpp.Operator.Divide(denDigital[0], ref numDigital);
            SignalProcessingIpp.Operator.Divide(denDigital[0], ref denDigital);

        }

        /// <summary>
        /// Перевести аналоговый фильтр в цифровой (Bilinear transformation).
        /// Обратите внимание, аналоговый фильтр должен быть нормирован в полосу до частоты Найкуиста!
        /// </summary>
        /// <param name="samplingRate">Частота дискретизации</param>
        /// <param name="analogCoeffs">Аналоговые коэффициенты</param>
        /// <param name="numDigital">Числитель выходного цифрового фильтра</param>
        /// <param name="denDigital">Знаменатель выходного цифрового фильтра</param>
        public static void BilinearTransformation(double[] analogCoeffs, double samplingRate,
            out double[] numDigital, out double[] denDigital)
        {
            // A single coefficient is a constant gain and passes through with denominator 1.
            var length = analogCoeffs.Length;
            if (length == 1)
            {
                numDigital = new double[1];
                denDigital = new double[1];
                numDigital[0] = analogCoeffs[0];
                denDigital[0] = 1;
                return;
            }
            // coefP[j] holds (2fs*(1-z^-1)) to the power length-1-j and coefQ[j] holds (1+z^-1) to
            // the power j. Their product weights analog coefficient j.
            var coefP = new DoubleVector[length];
            var coefQ = new DoubleVector[length];
            var i = 0L;

            // ----- Create P and Q ------
            var samplingRate2 = 2 * samplingRate;

            //Multimomial (samplingRate * z - samplingRate)
            coefP[length - 1] = new DoubleVector(1, 1.0);

            //Multimomial (samplingRate * z + samplingRate)
            coefQ[0] = new DoubleVector(1, 1.0);
            var dvC2z2 = new DoubleVector(2);
            dvC2z2[0] = 1;
            dvC2z2[1] = -1;

            var dvC2z1 = new DoubleVector(2);
            dvC2z1[0] = 1;
            dvC2z1[1] = 1;

            // Builds powers from the top index down; for length 3, coefP[0] = (2fs)^2 * (1,-2,1).
            for (i = length - 2; i >= 0; --i)
            {
                //Multimomial (samplingRate * z - samplingRate)^n
                coefP[i] =
                (DoubleVector)SignalProcessingIpp.Operator.Multiply(samplingRate2,
                    SignalProcessingIpp.Convolution.Convolute(dvC2z2, coefP[i + 1])
                );
            }
            for (i = 1; i < length; ++i)
            {
                //Multimomial (samplingRate * z + samplingRate)^n
                coefQ[i] =
                (DoubleVector)SignalProcessingIpp.Convolution.Convolute(dvC2z1, coefQ[i - 1]);
            }

            // ---- Multiply ------------
            for (int j = 0; j < length; ++j)
            {
                coefP[j] =
                (DoubleVector)SignalProcessingIpp.Convolution.Convolute(coefP[j], coefQ[j]);
            }

            Polygon polyDigital = new Polygon();
            for (var j = 0L; j < length; ++j)
            {
                polyDigital += analogCoeffs[j] * (Polygon)(double[])coefP[j];
            }

            numDigital = polyDigital;
            // The common denominator is (1+z^-1)^(length-1), the highest power of Q.
            denDigital = coefQ[length - 1];

            return;
        }

        /// <summary>
        /// Перевод коэффициентов числителя аналогового или цифрового фильтра нижних частот (Low Pass) 
        /// в коэффициенты числителя цифрового фильтра верхних частот.
        /// </summary>
        /// <param name="coefIn">Коэффициенты фильтра нижних частот</param>
        /// <returns>Коэффициенты фильтра верхних частот</returns>
        public static double[] DigitalLpToHp(double[] coefIn)
        {
            if (coefIn.Length == 0)
            {
                throw new System.ArgumentException(Lorvitor.xyz.cg(Localization.gs.gu));
            }
            var coefOut = new double[coefIn.Length];
   
            double sign = 1.0;
            for (var i = coefOut.Length - 1; i >= 0; --i)
            {
                    coefOut[i] = sign*coefIn[i];
                    sign *= -1.0;
            }

            return coefOut;
        }

        /// <summary>
        /// Трансформация  аналогового фильтра низких частот (Low Pass) прототипа в фильтр верхних частот (High Pass)
        /// </summary>
        /// <param name="dCutoffFreq">Частота среза</param>
        /// <param name="numIn">Числитель LP фильтра</param>
         /// <param name="denIn">Знаменатель LP фильтра</param>
        /// <param name="numOut">Числитель HP фильтра</param>
        /// <param name="denOut">Знаменатель HP фильтра</param>
        public static void AnalogLpToHp(double dCutoffFreq, double[] numIn, double[] denIn, out double[] numOut, out double[] denOut)
        {
            double dOmega = dCutoffFreq;
            numOut = new double[Math.Max(numIn.Length, denIn.Length)];
            denOut = new double[Math.Max(numIn.Length, denIn.Length)];

            for (var i = 0L; i < numIn.Length; ++i)
            {
                numOut[i] = numIn[numIn.Length-1 - i];
            }
            for (var i = 0L; i < denIn.Length; ++i)
            {
                denOut[i] = denIn[denIn.Length-1 - i];
            }

            var lCurPow = dOmega; 

            for (var i = 1L; i < numIn.Length; ++i)
            {
                numOut[i] *= lCurPow;
                lCurPow *= dOmega;
            }
            lCurPow = dOmega; 
            for (var i = 1L; i < denIn.Length; ++i)
            {
                denOut[i] *= lCurPow;
                lCurPow *= dOmega;
            }

            if (numIn.Length != denIn.Length)
            {
                double[] temp = null;
                if (numIn.Length > denIn.Length)
                    temp = denOut;
                else
                    temp = numOut;

                for (var i = Math.Min(numIn.Length, denIn.Length); i < denOut.Length; ++i)
                {
                    temp[i] = 0;
                }
            }

            // Normalized so that denOut[0] is 1; a zero leading term after reversal would divide
            // by zero.
            numOut = SignalProcessingIpp.Operator.Divide(denOut[0],
                numOut);
            denOut = SignalProcessingIpp.Operator.Divide(denOut[0],
                denOut);
            
            return;
        }

        /// <summary>
        /// Ищет наибольший общий делитель (lowest common divider)
        /// </summary>
        /// <param name="value1">Первое число</param>
        /// <param name="value2">Второе число</param>
        /// <returns>Наибольший общий делитель двух значений, либо 0 в случае ошибки</returns>
        public static int GetLowestCommonDivider(int value1, int value2)
        {
            // ---- this code from eponymous English article in Wikipedia ---
            var big = Math.Max(value1, value2);
            var sma = Math.Min(value1, value2);
            while (sma != 0)
            {
                var temp = big % sma;
                big = sma;
                sma = temp;
            }
            return big;
        }

    }
}
