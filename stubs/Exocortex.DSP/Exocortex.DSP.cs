// Replacement for the Exocortex.DSP library, which is not available here: the complex numbers and
// the forward FFT that TimeSeriesViewer calls. The transform itself is handed on to FftSharp.
using System;

namespace Exocortex.DSP
{
    public struct Complex
    {
        public double Re;
        public double Im;

        public static readonly Complex Zero = new Complex(0, 0);

        public Complex(double re, double im)
        {
            Re = re;
            Im = im;
        }

        public double GetModulus()
        {
            return Math.Sqrt(Re * Re + Im * Im);
        }

        public static Complex operator +(Complex a, Complex b)
        {
            return new Complex(a.Re + b.Re, a.Im + b.Im);
        }

        public static Complex operator *(double a, Complex b)
        {
            return new Complex(a * b.Re, a * b.Im);
        }
    }

    public static class ComplexMath
    {
        /// <summary>c raised to a real power, taken in polar form.</summary>
        public static Complex Pow(Complex c, double exponent)
        {
            double modulus = Math.Pow(c.GetModulus(), exponent);
            double argument = Math.Atan2(c.Im, c.Re) * exponent;
            return new Complex(modulus * Math.Cos(argument), modulus * Math.Sin(argument));
        }
    }

    public enum FourierDirection
    {
        Forward
    }

    public static class Fourier
    {
        /// <summary>Unnormalised forward transform of the first length items of data, in place.</summary>
        public static void FFT(Complex[] data, int length, FourierDirection direction)
        {
            System.Numerics.Complex[] samples = new System.Numerics.Complex[length];
            for (int i = 0; i < length; i++)
            {
                samples[i] = new System.Numerics.Complex(data[i].Re, data[i].Im);
            }
            FftSharp.FFT.Forward(samples);
            for (int i = 0; i < length; i++)
            {
                data[i] = new Complex(samples[i].Real, samples[i].Imaginary);
            }
        }
    }
}
