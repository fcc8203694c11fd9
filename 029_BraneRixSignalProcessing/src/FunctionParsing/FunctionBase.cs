using System;
using System.Linq;

namespace BraneRix.SignalProcessing.FunctionParsing
{
    ///<summary>abstract base class for creating new function classes by deriving them from this class<summary> 
    public abstract class FunctionBase
    {
        ///<summary>A double-precision floating-point constant((double)3.141592653589793)<summary> 
        protected const double pi = 3.141592653589793;
        ///<summary>A double-precision floating-point constant ((double)2.0 * pi)<summary> 
        protected const double pi2 = 2.0 * pi;
        ///<summary>A double-precision floating-point constant ((double)5.0E-324)<summary> 
        protected const double eps = 5.0E-324;
        ///<summary>A double-precision floating-point constant((double)2.718281828459045)<summary> 
        protected const double e = 2.718281828459045;
        ///<summary> Represents Not-A-Number constant: (double)NaN<summary> 
        protected const double nan = double.NaN;
        ///<summary>Overload: Returns the absolute value of a double-precision floating-point number.<summary> 
        protected double abs(double x)
        { return Math.Abs(x); }
        ///<summary>Overload: Returns the angle whose cosine is the specified number.<summary> 
        protected double acos(double x)
        { return Math.Acos(x); }
        ///<summary>Overload: Returns the angle whose sine is the specified number.<summary> 
        protected double asin(double x)
        { return Math.Asin(x); }
        ///<summary>Overload: Returns the angle whose tangent is the specified number.<summary> 
        protected double atan(double x)
        { return Math.Atan(x); }
        ///<summary>Overload: Returns the cosine of an angle.<summary> 
        protected double cos(double x)
        { return Math.Cos(x); }
        ///<summary>Overload: Returns the hyperbolic cosine of an angle.<summary> 
        protected double cosh(double x)
        { return Math.Cosh(x); }
        ///<summary>Returns the e raised to the power x (x may be double to any constant or any variable) <summary> 
        protected double exp(double x)
        { return Math.Exp(x); }
        ///<summary>Returns the base 10 exponential function of a specified number.<summary> 
        protected double exp10(double x)
        { return Math.Pow(10.0, x); }
        ///<summary>Returns the base 2 exponential function of a specified number.<summary> 
        protected double exp2(double x)
        { return Math.Pow(2, x); }
        ///<summary>Returns the natural (base e) logarithm of a specified number.<summary> 
        protected double ln(double x)
        { return Math.Log(x); }
        ///<summary>Returns the base 10 logarithm of a specified number.<summary> 
        protected double log(double x)
        { return Math.Log10(x); }
        ///<summary>Returns the base 10 logarithm of a specified number.<summary> 
        protected double log10(double x)
        { return Math.Log10(x); }
        ///<summary>Returns the base 2 logarithm of a specified number.<summary> 
        protected double log2(double x)
        { return Math.Log(x) / Math.Log(2.0); }
        ///<summary>Returns a value indicating the sign of a specified number.<summary> 
        protected double sign(double x)
        { return Math.Sign(x); }
        ///<summary>Returns the sine of the specified angle.<summary> 
        protected double sin(double x)
        { return Math.Sin(x); }
        ///<summary>Returns the hyperbolic sine of the specified angle.<summary> 
        protected double sinh(double x)
        { return Math.Sinh(x); }
        ///<summary>Returns the square root of a specified number.<summary> 
        protected double sqrt(double x)
        { return Math.Sqrt(x); }
        ///<summary>Returns the tangent of the specified angle.<summary> 
        protected double tan(double x)
        { return Math.Tan(x); }
        ///<summary>Returns the hyperbolic tangent of the specified angle.<summary> 
        protected double tanh(double x)
        { return Math.Tanh(x); }
        ///<summary>Returns the unit step function of a specified number. (More precisely, it returns 0 for all numbers < 0, (0+1)/2 for 0 and 1 for all numbers > 0.<summary> 
        protected double u(double x)
        {
            return (Math.Sign(x) + 1.0) / 2.0;
        }
        ///<summary>Returns <paramref name="x"/> raised to the power <paramref name="p"/>.<summary> 
        protected double pow(double x, double p)
        {
            return Math.Pow(x, p);
        }
        // Selection and switching Functions
        ///<summary>Returns a periodic box function with a period of 2*pi<summary> 
        protected double box(double x)
        {
            double xp = x % pi2;
            if (xp < 0) xp += pi2;
            return ((xp) < pi) ? 1.0 : -1.0;
        }
        ///<summary>Returns a periodic ramp function with a slope of 1, and a period of of 2*pi.<summary> 
        protected double ramp(double x)
        {
            double xp = x % pi2;
            if (xp < 0) xp += pi2;
            return xp / pi2;
        }
        ///<summary>Returns a trintgle tooth function with a period of of 2*pi.<summary> 
        protected double tri(double x)
        {
            double xp = x % pi2;
            if (xp < 0) xp += pi2;
            return ((xp) < pi) ? xp / pi : (pi2 - xp) / pi;
        }
        ///<summary>Returns the largest integer value less then or equal to <paramref name="x"/><summary> 
        protected double floor(double x)
        {
            return Math.Floor(x);
        }
        ///<summary>Returns a ceiling integer of the double argument. Ceiling integer is the smallest integer that is greater than or equal to the double argument.For example, ceiling(0.998) will return 1.<summary> 
        protected double ceil(double x)
        {
            return Math.Ceiling(x);
        }
        ///<summary>Returns a double value that is <paramref name="x"/> rounded to the nearest integer. If there are two numbers equally near to <paramref name="x"/> then the even number is returned. <summary> 
        protected double round(double x)
        {
            return Math.Round(x);
        }
        ///<summary> Returns a double value that is <paramref name="x"/>  rounded to a specified number of fractional digits.<summary> 
        protected double round(double x, int digits)
        {
            return Math.Round(x, digits);
        }
        ///<summary>Returns <paramref name="trueValue"/> if <paramref name="argument"/> is true, otherwise returns <paramref name="falseValue"/>.<summary> 
        protected double iif(bool argument, double trueValue, double falseValue)
        {
            return argument == false ? falseValue : trueValue;
        }
        ///<summary>Returns a double value after doing modulo operation  with <paramref name="modulus"/>.<paramref name="value"/> is the dividend and <paramref name="modulus"/> is the divisor.<summary> 
        protected double mod(double value, double modulus)
        {
            return value % modulus;
        }
    }
}
