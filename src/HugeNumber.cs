using System;
using System.Globalization;

/// <summary>
/// The game's big number: value = mantissa * 10^exponent. Below 1e300 the exponent is 0 and the
/// mantissa holds the plain double, so ordinary values stay exact; from 1e300 up the mantissa is
/// kept in 1..10 and the exponent carries the rest. Mutable: the methods without a result change
/// this instance, the operators return new ones.
/// </summary>
[Serializable]
public class HugeNumber
{
    private const double BIG = 1e300;
    private const int BIG_EXPONENT = 300;
    private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public double mantissa;
    public long exponent;

    public HugeNumber() { }
    public HugeNumber(double value) { mantissa = value; Normalize(); }
    public HugeNumber(HugeNumber other) { CopyFrom(other); }
    private HugeNumber(double m, long e) { mantissa = m; exponent = e; Normalize(); }

    /// <summary>
    /// Reads ToSaveString's form, plain numbers ("1500", "2.5") and scientific ones ("1.5e3",
    /// "1E+400"); a scientific number past double's range is split at its 'e'.
    /// </summary>
    public HugeNumber(string text)
    {
        mantissa = double.Parse(text, NumberStyles.Float, Inv);
        int e = text.IndexOfAny(new[] { 'e', 'E' });
        if (double.IsInfinity(mantissa) && e > 0)
        {
            mantissa = double.Parse(text.Substring(0, e), NumberStyles.Float, Inv);
            exponent = long.Parse(text.Substring(e + 1), NumberStyles.AllowLeadingSign, Inv);
        }
        Normalize();
    }

    public static implicit operator HugeNumber(double value) { return new HugeNumber(value); }

    private void Normalize()
    {
        if (mantissa == 0 || !double.IsFinite(mantissa))
        {
            if (mantissa == 0) mantissa = 0;
            exponent = 0;
            return;
        }
        if (exponent == 0 && Math.Abs(mantissa) < BIG) return;
        mantissa = Scale(mantissa, ref exponent);
        if (Math.Abs(mantissa) >= 10) { mantissa /= 10; exponent++; }
        else if (Math.Abs(mantissa) < 1) { mantissa *= 10; exponent--; }
        if (exponent < BIG_EXPONENT) { mantissa *= Math.Pow(10, exponent); exponent = 0; }
    }

    /// <summary>Divides m by its power of ten (added to e), leaving about 1..10.</summary>
    private static double Scale(double m, ref long e)
    {
        int k = (int)Math.Floor(Math.Log10(Math.Abs(m)));
        e += k;
        return m / Math.Pow(10, k);
    }

    /// <summary>This number as mantissa about 1..10 and exponent (zero and non-finite stay as they are).</summary>
    private void Sci(out double m, out long e)
    {
        m = mantissa;
        e = exponent;
        if (e == 0 && m != 0 && double.IsFinite(m)) m = Scale(m, ref e);
    }

    private double Log10() { return Math.Log10(Math.Abs(mantissa)) + exponent; }

    #region Operators

    public static HugeNumber operator +(HugeNumber a, HugeNumber b)
    {
        if (a.exponent == 0 && b.exponent == 0 && Math.Abs(a.mantissa + b.mantissa) < BIG)
            return new HugeNumber(a.mantissa + b.mantissa);
        a.Sci(out double ma, out long ea);
        b.Sci(out double mb, out long eb);
        if (ea < eb) { (ma, ea, mb, eb) = (mb, eb, ma, ea); }
        // A term more than 20 orders smaller is below the mantissa's precision.
        return ea - eb > 20 ? new HugeNumber(ma, ea) : new HugeNumber(ma + mb * Math.Pow(10, eb - ea), ea);
    }

    public static HugeNumber operator -(HugeNumber a, HugeNumber b)
    {
        return a + new HugeNumber(-b.mantissa, b.exponent);
    }

    public static HugeNumber operator *(HugeNumber a, HugeNumber b)
    {
        if (a.exponent == 0 && b.exponent == 0 && Math.Abs(a.mantissa * b.mantissa) < BIG)
            return new HugeNumber(a.mantissa * b.mantissa);
        a.Sci(out double ma, out long ea);
        b.Sci(out double mb, out long eb);
        return new HugeNumber(ma * mb, ea + eb);
    }

    /// <summary>Division by zero gives an infinite (or, for 0/0, NaN) plain value, as double does.</summary>
    public static HugeNumber operator /(HugeNumber a, HugeNumber b)
    {
        if (a.exponent == 0 && b.exponent == 0 && Math.Abs(a.mantissa / b.mantissa) < BIG)
            return new HugeNumber(a.mantissa / b.mantissa);
        a.Sci(out double ma, out long ea);
        b.Sci(out double mb, out long eb);
        return new HugeNumber(ma / mb, ea - eb);
    }

    #endregion

    #region Comparisons

    /// <summary>
    /// Plain values have exponent 0 and big ones 300 or more, so a larger exponent means a larger
    /// magnitude and its sign decides.
    /// </summary>
    private int CompareTo(HugeNumber other)
    {
        if (exponent == other.exponent) return mantissa.CompareTo(other.mantissa);
        HugeNumber larger = exponent > other.exponent ? this : other;
        int sign = larger.mantissa > 0 ? 1 : -1;
        return larger == this ? sign : -sign;
    }

    public bool BiggerThan(HugeNumber other) { return CompareTo(other) > 0; }
    public bool BiggerOrEqualsThan(HugeNumber other) { return CompareTo(other) >= 0; }
    public bool LessThan(HugeNumber other) { return CompareTo(other) < 0; }
    public bool LessOrEqualsThan(HugeNumber other) { return CompareTo(other) <= 0; }
    public bool Equals(HugeNumber other) { return !ReferenceEquals(other, null) && CompareTo(other) == 0; }
    public bool Equals(double other) { return Equals(new HugeNumber(other)); }
    public override bool Equals(object obj) { return Equals(obj as HugeNumber); }
    public override int GetHashCode() { return HashCode.Combine(mantissa, exponent); }

    #endregion

    #region Changes to this instance

    public bool IsZero() { return mantissa == 0; }
    public void SetZero() { mantissa = 0; exponent = 0; }
    public void SetOne() { mantissa = 1; exponent = 0; }

    /// <summary>Numbers of 1e300 and more are whole already.</summary>
    public void Floor() { if (exponent == 0) mantissa = Math.Floor(mantissa); }
    public void Ceiling() { if (exponent == 0) mantissa = Math.Ceiling(mantissa); }

    public void ClampFloor(HugeNumber min) { if (LessThan(min)) CopyFrom(min); }

    public void CopyFrom(HugeNumber other) { mantissa = other.mantissa; exponent = other.exponent; }

    #endregion

    /// <summary>Infinity past double's range.</summary>
    public double ToDouble() { return exponent == 0 ? mantissa : mantissa * Math.Pow(10, exponent); }

    /// <summary>
    /// Short form for the screens: below 1000 the plain number with at most that many decimals
    /// ("999", "12.5"); then that many decimals and K, M, B, T, aa, ab ... az, ba ... (each a
    /// thousand times the last), e.g. 1500 gives "1.50K".
    /// </summary>
    public string ToString(int decimals)
    {
        if (exponent == 0 && (Math.Abs(mantissa) < 1000 || !double.IsFinite(mantissa))) return mantissa.ToString("0." + new string('#', decimals), Inv);
        Sci(out double m, out long e);
        long group = e / 3;
        m *= Math.Pow(10, e - 3 * group);
        if (Math.Round(Math.Abs(m), decimals) >= 1000) { m /= 1000; group++; }
        return m.ToString("F" + decimals, Inv) + Suffix(group);
    }

    private static string Suffix(long group)
    {
        if (group < 5) return "KMBT"[(int)group - 1].ToString();
        string letters = "";
        long n = group - 5;
        do { letters = (char)('a' + n % 26) + letters; n /= 26; } while (n > 0);
        return letters.Length < 2 ? "a" + letters : letters;
    }

    /// <summary>Exact: the plain double, or mantissa "e" exponent; the string constructor reads it back.</summary>
    public string ToSaveString()
    {
        string m = mantissa.ToString("R", Inv);
        return exponent == 0 ? m : m + "e" + exponent.ToString(Inv);
    }

    #region Statics

    public static HugeNumber Zero() { return new HugeNumber(); }

    public static HugeNumber GetCloneOf(HugeNumber other) { return new HugeNumber(other); }

    public static HugeNumber Min(HugeNumber a, HugeNumber b) { return a.LessOrEqualsThan(b) ? a : b; }

    /// <summary>Worked in logarithms when the plain power passes 1e300.</summary>
    public static HugeNumber Pow(double value, double power)
    {
        double plain = Math.Pow(value, power);
        if (Math.Abs(plain) < BIG) return new HugeNumber(plain);
        double log = power * Math.Log10(value);
        double whole = Math.Floor(log);
        return new HugeNumber(Math.Pow(10, log - whole), (long)whole);
    }

    /// <summary>a / b as a float in 0..1, for fill bars.</summary>
    public static float Proportion(HugeNumber a, HugeNumber b)
    {
        return (float)Math.Clamp((a / b).ToDouble(), 0, 1);
    }

    /// <summary>
    /// Levels of the geometric price cost·ratio^k that money buys:
    /// floor(log(money·(ratio−1)/cost + 1) / log ratio), in logarithms so any size works. The tiny
    /// allowance keeps an exact fit (log 8 / log 2) from rounding down.
    /// </summary>
    public static HugeNumber MaxPurchasableFormula(HugeNumber costForOne, HugeNumber money, double ratio)
    {
        HugeNumber x = money * (ratio - 1) / costForOne + 1;
        return new HugeNumber(Math.Floor(x.Log10() / Math.Log10(ratio) + 1e-9));
    }

    #endregion
}
