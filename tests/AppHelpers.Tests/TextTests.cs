/*
 * Tests check the text helpers of AppHelpers against exact expected strings. These cover padding
 * and cleanup, marker and template filling, grouped queries, range expansion, list matching, HTML
 * entities and builders, and encoding conversion. Many expected values are built from the same bhv
 * pieces, so each test checks where the helpers place those pieces rather than what the pieces
 * contain. The encoding test registers an EncodingProvider for the whole process, which affects
 * any later name lookups in the run.
 */
using System;
using System.Text;
using Xunit;
using static StringDecryptor;

/// <summary>
/// Joining this collection makes xUnit build DataFolderFixture first, so the data folder under
/// CommonApplicationData exists before any helper runs.
/// </summary>
[Collection("AppHelpers")]
public class TextTests {
    [Fact]
    public void TextCleanUpFunctionsCleanAsNamed() {
        // The width is 3, so "7" gets a bhv prefix, while "12345" is already wider than 3 and
        // comes back unchanged.
        Assert.Equal(bhv(-2044675611) + "7", AppHelpers.PadStart("7", 3));
        Assert.Equal("12345", AppHelpers.PadStart("12345", 3));
        Assert.Equal("Acao Eu", AppHelpers.RemoveAccents("Ação Éu"));
        Assert.Equal("Maria", AppHelpers.CapitalizeFirstLetter("maria"));
        // With false, accents and the '!' and '#' are dropped and the outer spaces trimmed, but
        // the inner spaces stay.
        Assert.Equal("Ola, mundo 1", AppHelpers.NormalizeText(" Olá, mundo! #1 ", false));
        // With true, the name is trimmed and unaccented, and its inner space becomes an
        // underscore.
        Assert.Equal("relatorio_final", AppHelpers.SanitizeFileName("  relatório final ", true));
        Assert.Equal("0123", AppHelpers.KeepDigitsOnly("a0b1-2.3"));
        Assert.Equal("ab", AppHelpers.KeepLettersOnly("a0b1-2.3"));
        Assert.Equal("120", AppHelpers.TrimLeadingZeros("000120"));
        Assert.Equal("1.5", AppHelpers.RemoveTrailingDot("1.5."));
        Assert.Equal("a;b", AppHelpers.RemoveTrailingSemicolon("a;b;"));
        Assert.Equal("uma frase", AppHelpers.RemoveLastWord("uma frase curta"));
        // Only the first '.' of "a.b.c" is replaced; the second stays.
        Assert.Equal("a-b.c", "a.b.c".ReplaceFirst(".", "-"));
        // With OrdinalIgnoreCase, both "AbC" and "abc" match and each becomes "x".
        Assert.Equal("x x", "AbC abc".ReplaceWithComparison("abc", "x", StringComparison.OrdinalIgnoreCase));
        Assert.Equal("a" + bhv(-2044590647), AppHelpers.ReplaceWithRegex("a" + bhv(-2044496469)));
        Assert.Equal("João Da Silva", AppHelpers.ToTitleCase("joão da silva"));
    }

    [Fact]
    public void CleanUpEdgesKeepTheTextOrGiveEmpty() {
        // Null input comes back as null here and from ReplaceWithComparison, but as empty from
        // KeepDigitsOnly, NormalizeText and RemoveLastWord.
        Assert.Null(AppHelpers.CapitalizeFirstLetter(null));
        Assert.Equal("A", AppHelpers.CapitalizeFirstLetter("a"));
        // An all-zero string gives empty, not "0".
        Assert.Equal(string.Empty, AppHelpers.TrimLeadingZeros("000"));
        Assert.Equal("abc", AppHelpers.RemoveTrailingDot("abc"));
        Assert.Equal(string.Empty, AppHelpers.KeepDigitsOnly(null));
        Assert.Equal(string.Empty, AppHelpers.NormalizeText(null, true));
        Assert.Equal(string.Empty, "".ReplaceFirst("a", "b"));
        // An empty search text leaves the string as it was instead of inserting the replacement.
        Assert.Equal("abc", "abc".ReplaceFirst("", "b"));
        Assert.Equal("abc", "abc".ReplaceWithComparison("x", "y", StringComparison.Ordinal));
        Assert.Null(((string)null).ReplaceWithComparison("x", "y", StringComparison.Ordinal));
        Assert.Equal(string.Empty, AppHelpers.RemoveLastWord(null));
    }

    [Fact]
    public void MarkersAndTemplatesAreFilledInOrder() {
        var wrapped = AppHelpers.WrapWithMarkers("nome", "valor");
        Assert.Equal(bhv(-2044506681) + "nome" + bhv(-2044506644) + "valor" + bhv(-2044506739), wrapped);
        var open = bhv(-2044506681) + "nome" + bhv(-2044506644) + "valor" + bhv(-2044506627);
        // The marker block ends with a different closing piece, and ReplaceBetweenMarkers rewrites
        // it into the full WrapWithMarkers form, keeping the "x" and "y" around it.
        Assert.Equal("x" + wrapped + "y", AppHelpers.ReplaceBetweenMarkers("x" + open + "y", "nome", "valor"));

        var template = bhv(-2044496848) + bhv(-2044496437) + bhv(-2044496446) + bhv(-2044496419) + bhv(-2044496428) + bhv(-2044496401) + bhv(-2044496410);
        // Seven tokens in sequence are filled by the seven arguments in order, giving "1234567".
        Assert.Equal("1234567", AppHelpers.ReplaceTokens(template, "1", "2", "3", "4", "5", "6", "7"));

        string item(string text) => bhv(-2044577987) + text;
        var expected = item("g1") + bhv(-2044632147) + item("v1") + item("v3") + bhv(-2044632670) + item("g2") + bhv(-2044632147) + item("v2") + bhv(-2044632670);
        // Values pair with groups by position: v1 and v3 both belong to g1, so they share one
        // group block in first-seen order, and v2 goes alone under g2.
        Assert.Equal(expected, AppHelpers.BuildGroupedQuery("v1&v2&v3", "g1&g2&g1"));
    }

    [Fact]
    public void MarkedSectionsAndLastSeparatorFollowTheMarkerPositions() {
        // Text without markers comes back unchanged.
        Assert.Equal("sem marcas", AppHelpers.UpperCaseMarkedSections("sem marcas"));
        // O trecho tirado começa dois caracteres depois do início do marcador e vai até o marcador final
        var start = bhv(-2044645334);
        var end = bhv(-2044644921);
        Assert.Equal("ab" + start.Substring(0, 2) + end + "ef", AppHelpers.UpperCaseMarkedSections("ab" + start + "cd" + end + "ef"));

        var separator = bhv(-2044604214);
        // With a count of 1, the leading separator is dropped and '&' is kept as it is.
        Assert.Equal("a&b", AppHelpers.FormatLastSeparator(separator + "a&b", 1));
        // Com mais de um item, o primeiro caractere do último separador vira o separador final e '&' vira ','
        var last = separator + "c";
        Assert.Equal("a,b" + bhv(-2044507674) + last.Substring(1), AppHelpers.FormatLastSeparator(separator + "a&b" + last, 3));
    }

    [Fact]
    public void ExpandNumericRangeListsEachNumberOrKeepsASingleValue() {
        // A single number comes back as it is; an end that is not a number, or null, gives empty.
        Assert.Equal("7", AppHelpers.ExpandNumericRange("7"));
        Assert.Equal(string.Empty, AppHelpers.ExpandNumericRange("1-x"));
        Assert.Equal(string.Empty, AppHelpers.ExpandNumericRange(null));
        // O início é tudo antes do separador; o fim começa logo após o primeiro caractere do separador. Com o
        // stand-in, o resto do separador são dígitos, e o sufixo "e-8" faz dele um número (20,4...)
        var separator = bhv(-2044717681);
        // The range is inclusive at both ends, so 10 through 20 gives eleven numbers joined by the
        // bhv separator.
        Assert.Equal(string.Join(bhv(-2044603339), "10", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20"), AppHelpers.ExpandNumericRange("10" + separator + "e-8"));
        // A start greater than the end gives empty rather than a reversed list.
        Assert.Equal(string.Empty, AppHelpers.ExpandNumericRange("25" + separator + "e-8"));
    }

    [Fact]
    public void ListMatchingIgnoresOrderAndFindsPositions() {
        // Items are split on '*' and compared as sets: order does not matter, but a missing or
        // differing item fails.
        Assert.True(AppHelpers.MatchesUnorderedList("a*b*c", "c*a*b"));
        Assert.False(AppHelpers.MatchesUnorderedList("a*b*c", "a*b"));
        Assert.False(AppHelpers.MatchesUnorderedList("a*b*c", "a*b*d"));
        Assert.False(AppHelpers.MatchesUnorderedList(null, "a"));
        Assert.Equal(1, AppHelpers.FindIndexInList("b", "a*b*c"));
        Assert.Equal(0, AppHelpers.FindIndexInList("a", "a*b*c"));
        // A value absent from this three-item list gives 2, and a null list gives 0, so those
        // results alone do not prove a match.
        Assert.Equal(2, AppHelpers.FindIndexInList("z", "a*b*c"));
        Assert.Equal(0, AppHelpers.FindIndexInList("a", null));
    }

    [Fact]
    public void HtmlEntitiesAreDecodedAndEncoded() {
        // The legacy decoder gives the same result as DecodeSpecialCharacters for these two
        // entities.
        Assert.Equal("x" + bhv(-2044508675) + bhv(-2044509564), AppHelpers.DecodeSpecialCharacters("x" + bhv(-2044508692) + bhv(-2044509540)));
        Assert.Equal(bhv(-2044508675) + bhv(-2044509564), AppHelpers.DecodeSpecialCharactersLegacy(bhv(-2044508692) + bhv(-2044509540)));
        Assert.Equal(bhv(-2044509384) + bhv(-2044510177), AppHelpers.EncodeSpecialCharacters(bhv(-2044508675) + bhv(-2044509564)));
        Assert.Equal(string.Empty, AppHelpers.EncodeSpecialCharacters(null));
        // Entities spelled in a different case are still decoded here.
        Assert.Equal(bhv(-2044717307) + bhv(-2044509705) + "x", AppHelpers.DecodeSpecialCharactersIgnoreCase(bhv(-2044509798) + bhv(-2044506517) + bhv(-2044506613) + "x"));
        Assert.Equal(string.Empty, AppHelpers.DecodeSpecialCharactersIgnoreCase(null));
    }

    [Fact]
    public void HtmlBuildersPlaceColumnsAndEmphasis() {
        var plain = bhv(-2044507603) + "1" + bhv(-2044507139) + "2" + bhv(-2044507256) + "53" + bhv(-2044645316) + "4" + bhv(-2044507621);
        // The third value lands right after the sixth argument, forming "53", not in third place.
        Assert.Equal(plain, AppHelpers.BuildHtmlLine("1", "2", "3", "4", false, "5"));
        var emphasized = bhv(-2044506727) + bhv(-2044507603) + "1" + bhv(-2044507139) + "2" + bhv(-2044507256) + bhv(-2044617639) + "53" + bhv(-2044645316) + "4" + bhv(-2044507621);
        // Emphasis adds a piece in front and another before "53"; the rest matches the plain line.
        Assert.Equal(emphasized, AppHelpers.BuildHtmlLine("1", "2", "3", "4", true, "5"));
        var section = bhv(-2044506708) + bhv(-2044506848) + "1" + bhv(-2044507514) + bhv(-2044507557) + "2" + bhv(-2044506848) + "3" + bhv(-2044507531) + "4" + bhv(-2044645316) + "5" + bhv(-2044645316) + "6" + bhv(-2044507621);
        Assert.Equal(section, AppHelpers.BuildHtmlSection("1", "2", "3", "4", "5", "6", false));
        var paragraph = bhv(-2044507603) + "1" + bhv(-2044507139) + "2" + bhv(-2044507139) + "3" + bhv(-2044507531) + "4" + bhv(-2044645316) + "5" + bhv(-2044645316) + "6" + bhv(-2044507621);
        Assert.Equal(paragraph, AppHelpers.BuildHtmlParagraph("1", "2", "3", "4", "5", "6", false));
    }

    /// <summary>Liga os nomes de codificação ocultos a codificações escolhidas pelo teste</summary>
    private class HiddenNameEncodings : EncodingProvider {
        /// <summary>
        /// Code-page lookups return null, so the built-in encodings answer them.
        /// </summary>
        public override Encoding GetEncoding(int codepage) => null;

        /// <summary>
        /// One hidden name maps to code page 28591 (ISO-8859-1), three others to ASCII, and any
        /// other name to null so other providers handle it.
        /// </summary>
        public override Encoding GetEncoding(string name) => name == bhv(-2044496040) ? Encoding.GetEncoding(28591) : name == bhv(-2044508720) || name == bhv(-2044560177) || name == bhv(-2044496021) ? Encoding.ASCII : null;
    }

    [Fact]
    public void TextIsConvertedThroughTheNamedEncodings() {
        // Registration lasts for the process; tests in this assembly do not run in parallel.
        Encoding.RegisterProvider(new HiddenNameEncodings());
        // Each of 'ç' and 'ã' falls outside the target encoding and becomes '?'.
        Assert.Equal("A??o", AppHelpers.ConvertAsciiEncoding("Ação"));
        Assert.Equal("A??o", AppHelpers.ConvertUtf8Encoding("Ação"));
        Assert.Equal("A??o", AppHelpers.ReencodeUtf8ToLatin("Ação"));
        // Plain ASCII text passes through re-encoding unchanged.
        Assert.Equal("Abc", AppHelpers.ReencodeUtf8ToLatin("Abc"));
    }
}
