/*
 * Exercises the CPF, CNPJ and phone formatters and the input validators with fixed strings,
 * including null, empty, short and malformed cases. Each check is a single call whose result is
 * compared with a literal or with a value built from the same hidden separator texts.
 */
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static StringDecryptor;

[Collection("AppHelpers")]
public class DocumentAndInputTests {
    [Fact]
    public void CpfAndCnpjAreCheckedAndFormatted() {
        Assert.True(AppHelpers.IsValidCpf("529.982.247-25"));
        Assert.False(AppHelpers.IsValidCpf("529.982.247-26"));
        Assert.True(AppHelpers.IsValidCnpj("11.222.444/0001-98"));
        Assert.False(AppHelpers.IsValidCnpj("11.222.444/0001-99"));

        // Os separadores entram nas posições 3, 7 e 11 (CPF) e 2, 6, 10 e 15 (CNPJ) do texto que vai crescendo,
        // contadas para separadores de um caractere; com o stand-in eles são mais longos
        var dot = bhv(-2044644496);
        Assert.Equal("52998224725".Insert(3, dot).Insert(7, dot).Insert(11, bhv(-2044717681)), AppHelpers.FormatCpf("52998224725"));
        // A CPF that fails its check digits comes back unchanged rather than formatted.
        Assert.Equal("52998224726", AppHelpers.FormatCpf("52998224726"));
        Assert.Equal("11222444000198".Insert(2, dot).Insert(6, dot).Insert(10, bhv(-2044603331)).Insert(15, bhv(-2044717681)), AppHelpers.FormatCnpj("11222444000198"));
        Assert.Equal("12345678901234", AppHelpers.FormatCnpj("12345678901234"));
        Assert.Equal("1234" + bhv(-2044717681) + "5678", AppHelpers.FormatPhone(" 12345678 "));
        // Non-digits are dropped before the eight digits are split 4 + 4.
        Assert.Equal("1234" + bhv(-2044717681) + "5678", AppHelpers.FormatPhone("1234x5678"));
    }

    [Fact]
    public void CheckDigitsFollowTheirRules() {
        // Worked check digits for 100000001. First digit: 1×10 + 1×2 = 12, 12 mod 11 = 1, and a
        // remainder below 2 gives 0. Second digit: 1×11 + 1×3 = 14, 14 mod 11 = 3, and 11 − 3 = 8.
        Assert.True(AppHelpers.IsValidCpf("10000000108"));
        Assert.False(AppHelpers.IsValidCpf("52998224715"));
        Assert.False(AppHelpers.IsValidCpf("5299822472"));
        // Null is answered false, not with an exception.
        Assert.False(AppHelpers.IsValidCpf(null));
        Assert.False(AppHelpers.IsValidCpf("abc"));
        // Check digits 0 and 2: the weighted sums 33 and 42 leave remainders 0 and 9, giving 0 and
        // 11 − 9 = 2.
        Assert.True(AppHelpers.IsValidCnpj("11220002000102"));
        Assert.False(AppHelpers.IsValidCnpj("11222444000188"));
        Assert.False(AppHelpers.IsValidCnpj("1122244400019"));
        Assert.False(AppHelpers.IsValidCnpj(""));
    }

    [Fact]
    public void InputChecksAcceptOnlyTheirKind() {
        Assert.True(AppHelpers.IsDigitsOnly(" 123 "));
        Assert.False(AppHelpers.IsDigitsOnly("12a"));
        Assert.False(AppHelpers.IsDigitsOnly(" "));
        Assert.True(AppHelpers.IsFloatNumber("1.5"));
        Assert.False(AppHelpers.IsFloatNumber("abc"));
        Assert.True(AppHelpers.IsNumericWithSeparators("-1.234,5"));
        Assert.False(AppHelpers.IsNumericWithSeparators("-"));
        Assert.False(AppHelpers.IsNumericWithSeparators("1a"));
        Assert.True(AppHelpers.IsValidIpAddress("10.0.0.255"));
        Assert.False(AppHelpers.IsValidIpAddress("10.0.0.256"));
        // A zero-padded octet such as "00" is refused, as are a value over 255 and a missing
        // fourth part.
        Assert.False(AppHelpers.IsValidIpAddress("10.0.00.1"));
        Assert.False(AppHelpers.IsValidIpAddress("10.0.1"));
        Assert.True(AppHelpers.IsValidUrl("x" + bhv(-2044507313)));
        Assert.False(AppHelpers.IsValidUrl(null));
        Assert.True(AppHelpers.MatchesLoosePattern("x" + bhv(-2044507933)));
        Assert.False(AppHelpers.MatchesLoosePattern("x"));
        Assert.True(AppHelpers.MatchesStrictPattern("x" + bhv(-2044508109)));
        Assert.False(AppHelpers.MatchesStrictPattern(""));
        Assert.True(AppHelpers.IsValidDate("2024-02-29"));
        Assert.False(AppHelpers.IsValidDate("2023-02-29"));
        Assert.True(AppHelpers.IsLetterKey(new KeyPressEventArgs('ç')));
        Assert.False(AppHelpers.IsLetterKey(new KeyPressEventArgs('5')));
        Assert.False(AppHelpers.IsLetterKey(new KeyPressEventArgs('\b')));
        Assert.Equal(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator, AppHelpers.GetDecimalSeparator());
        // 1.25 is 12.5 tenths and comes out as "12", so the half is not rounded up; text that
        // doesn't parse returns the fallback.
        Assert.Equal("12", AppHelpers.ToTenthsString("1.25", "x"));
        Assert.Equal("x", AppHelpers.ToTenthsString("abc", "x"));
    }
}
