/*
 * Tests HugeNumber's arithmetic, comparisons, short display format, save-string round trip and
 * bulk-purchase formula. Most cases use values beyond double's range of about 1.8e308, which
 * HugeNumber must handle. Every number is built from text by the string constructor through N. A
 * case passes only when the result equals the number parsed from the expected text.
 */
using Xunit;

/// <summary>
/// HugeNumber's rules, within and far beyond double's range (numbers written as the string
/// constructor reads them).
/// </summary>
public class HugeNumberTests
{
    /// <summary>
    /// Every operand and expected value comes from text, so "1e400" is read directly and never
    /// passes through an overflowing double.
    /// </summary>
    static HugeNumber N(string text) { return new HugeNumber(text); }

    [Theory]
    [InlineData("20", '+', "3", "23")]
    [InlineData("9e299", '+', "9e299", "1.8e300")]
    [InlineData("1e400", '+', "1", "1e400")]
    [InlineData("1.5e400", '-', "1.5e400", "0")]
    [InlineData("3e400", '-', "1e400", "2e400")]
    [InlineData("1.5e400", '*', "2", "3e400")]
    [InlineData("1e200", '*', "1e200", "1e400")]
    [InlineData("1e400", '/', "1e100", "1e300")]
    [InlineData("2e300", '/', "4", "5e299")]
    public void Arithmetic(string a, char op, string b, string expected)
    {
        HugeNumber x = N(a), y = N(b);
        // The op character selects the operator. For example, '+' with "9e299" and "9e299" must
        // give 1.8e300, which still fits in a double, while "1e400" + "1" must stay 1e400 because
        // the 1 is far below the kept precision.
        HugeNumber result = op == '+' ? x + y : op == '-' ? x - y : op == '*' ? x * y : x / y;
        Assert.True(result.Equals(N(expected)), result.ToSaveString());
        // The operators must return new values and leave both operands as they were parsed.
        Assert.True(x.Equals(N(a)) && y.Equals(N(b)), "operands unchanged");
    }

    [Fact]
    public void PowAndNumbersOnEitherSide()
    {
        Assert.True(HugeNumber.Pow(10, 400).Equals(N("1e400")));
        // 1.5^2000 is about 1.6e352, past double's range, yet dividing it by 1.5^1999 must return
        // 1.5 to nine decimals once converted back to double.
        Assert.Equal(1.5, (HugeNumber.Pow(1.5, 2000) / HugeNumber.Pow(1.5, 1999)).ToDouble(), 9);
        // Plain numbers appear on either side of HugeNumber. By precedence the expression is 1 +
        // (2 × 1.5e400 / 3) − 1, that is 1 + 1e400 − 1, which must come back to exactly 1e400.
        Assert.True((1 + 2 * N("1.5e400") / 3 - 1).Equals(N("1e400")));
        // 1e400 / 4e400 is 0.25, returned as a float even though both inputs are far beyond
        // double.
        Assert.Equal(0.25f, HugeNumber.Proportion(N("1e400"), N("4e400")));
    }

    [Theory]
    [InlineData("1e400", "9e399", 1)]
    [InlineData("1e300", "9.99e299", 1)]
    [InlineData("-1e400", "1", -1)]
    [InlineData("-1e400", "-1e401", 1)]
    [InlineData("5", "5", 0)]
    [InlineData("2.5e1000", "2.5e1000", 0)]
    public void Comparisons(string a, string b, int sign)
    {
        // For each pair, all four comparisons and Equals must agree with the expected sign.
        // Near-equal pairs such as 1e300 against 9.99e299, and negatives such as −1e400 against
        // −1e401, test the mantissa and the sign as well as the exponent.
        HugeNumber x = N(a), y = N(b);
        Assert.Equal(sign > 0, x.BiggerThan(y));
        Assert.Equal(sign >= 0, x.BiggerOrEqualsThan(y));
        Assert.Equal(sign < 0, x.LessThan(y));
        Assert.Equal(sign <= 0, x.LessOrEqualsThan(y));
        Assert.Equal(sign == 0, x.Equals(y));
    }

    [Theory]
    [InlineData("999", "999")]
    [InlineData("12.5", "12.5")]
    [InlineData("1500", "1.50K")]
    [InlineData("999999", "1.00M")]
    [InlineData("2.5e9", "2.50B")]
    [InlineData("1e12", "1.00T")]
    [InlineData("1e15", "1.00aa")]
    [InlineData("1e18", "1.00ab")]
    [InlineData("1.5e400", "15.00ey")]
    public void ShortFormat(string value, string expected)
    {
        // Two decimals are shown once a suffix applies. 999999 must print as 1.00M, so rounding
        // carries into the next suffix instead of printing 1000.00K, while values below 1000 print
        // without a suffix.
        Assert.Equal(expected, N(value).ToString(2));
    }

    [Theory]
    [InlineData("0")]
    [InlineData("0.1")]
    [InlineData("123456789.123")]
    [InlineData("1.7976931348623157E+308")]
    [InlineData("1.5e400")]
    [InlineData("-2.25e1000")]
    public void SaveStringRoundTrips(string value)
    {
        // Multiplying by 1.07 and dividing by 3 gives a mantissa with many significant digits, so
        // the save string must carry full precision. The fields are compared exactly rather than
        // through Equals.
        HugeNumber x = N(value) * 1.07 / 3;
        HugeNumber back = N(x.ToSaveString());
        Assert.Equal(x.mantissa, back.mantissa);
        Assert.Equal(x.exponent, back.exponent);
    }

    [Theory]
    [InlineData("10", "70", 2, 3)]
    [InlineData("10", "69.99", 2, 2)]
    [InlineData("10", "5", 2, 0)]
    [InlineData("100", "1000", 1.1, 7)]
    [InlineData("1e401", "7e401", 2, 3)]
    [InlineData("1e400", "1e500", 1.5, 566)]
    public void MaxPurchasableFormula(string cost, string money, double ratio, double levels)
    {
        // The expected level counts follow from a geometric sum of costs. For cost 10, ratio 2 and
        // money 70, three levels cost 10 + 20 + 40 = 70, so 3 fit, but 69.99 allows only 2. For
        // cost 100 and ratio 1.1, 1.1^n must stay at or below 2, giving 7. For cost 1e400, money
        // 1e500 and ratio 1.5, 1.5^n must stay at or below about 5e99, giving 566.
        Assert.Equal(levels, HugeNumber.MaxPurchasableFormula(N(cost), N(money), ratio).ToDouble());
    }
}
