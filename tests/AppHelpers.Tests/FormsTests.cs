/*
 * Drives WinForms helpers through real controls on shown forms, raising protected On... handlers
 * by reflection and reading back colors, values, heights and Handled flags. Message boxes are
 * answered in advance through TestHelpers.AnswerMessageBox, with one answer before each call that
 * shows one. The clipboard test rebuilds the expected HTML header offsets from the lengths of its
 * pieces. The contrast test checks exact pixel values, including one in a padded row.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraRichEdit;
using Xunit;
using static StringDecryptor;

[Collection("AppHelpers")]
public class FormsTests {
    /// <summary>Dispara um evento do controle pelo seu método protegido On...</summary>
    private static void Raise(Control control, string method, EventArgs e) => control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });

    /// <summary>
    /// A handler refuses a key by setting Handled, so the flag read after raising OnKeyPress is the
    /// answer.
    /// </summary>
    private static bool Refused(NumericUpDown numeric, char key) {
        var e = new KeyPressEventArgs(key);
        Raise(numeric, "OnKeyPress", e);
        return e.Handled;
    }

    [Fact]
    public void NumericFieldsAreRedUntilTypedResetWhenEmptyAndRefuseLetters() {
        // The numeric box sits two panels deep, so the highlighting has to walk nested containers
        // to reach it.
        var numeric = new NumericUpDown { Minimum = 5, Maximum = 100, Value = 8 };
        var combo = new ComboBox();
        var inner = new Panel();
        var outer = new Panel();
        inner.Controls.Add(numeric);
        outer.Controls.Add(inner);
        outer.Controls.Add(combo);

        using (var form = new Form()) {
            form.Controls.Add(outer);
            form.Show();
            AppHelpers.HighlightNumericInputs(form);
            AppHelpers.HookComboBoxMouseWheel(form);

            Assert.Equal(Color.Red, numeric.ForeColor);
            numeric.Text = "9";
            Assert.Equal(Color.Black, numeric.ForeColor);

            numeric.Text = string.Empty;
            Raise(numeric, "OnLeave", EventArgs.Empty);
            // Leaving an empty box resets it to Minimum, 5, not to the last value, 9.
            Assert.Equal(5, numeric.Value);
            Assert.Equal("5", numeric.Text);

            Assert.True(Refused(numeric, 'a'));
            Assert.False(Refused(numeric, '1'));
            Assert.False(Refused(numeric, '\b'));
            // A decimal point is refused while DecimalPlaces is 0 and allowed once it is 2.
            Assert.True(Refused(numeric, '.'));
            numeric.DecimalPlaces = 2;
            Assert.False(Refused(numeric, '.'));

            var wheel = new HandledMouseEventArgs(MouseButtons.None, 0, 0, 0, 120);
            Raise(combo, "OnMouseWheel", wheel);
            // The combo's wheel event comes back marked handled.
            Assert.True(wheel.Handled);
            Assert.True(AppHelpers.GetFormDpi(form) > 0);
        }
    }

    [Fact]
    public void CheckBoxPanelsCollapseAndStatusLabelsShow() {
        var check = new CheckBox { Height = 20 };
        var panel = new Panel { Height = 200 };
        panel.Controls.Add(check);

        check.Checked = true;
        AppHelpers.CollapseCheckBoxPanel(check);
        // The collapsed height is the check box's 20 plus 2; unchecking restores the 200 the panel
        // had.
        Assert.Equal(22, panel.Height);
        check.Checked = false;
        AppHelpers.CollapseCheckBoxPanel(check);
        Assert.Equal(200, panel.Height);
        check.Checked = true;
        AppHelpers.ToggleCheckBoxPanel(check);
        Assert.Equal(22, panel.Height);
        check.Checked = false;
        AppHelpers.ToggleCheckBoxPanel(check);
        Assert.Equal(200, panel.Height);

        TestHelpers.AnswerMessageBox("OK");
        check.Checked = true;
        AppHelpers.AcknowledgeCheckBox(check);
        // The box is answered with OK before it opens, and the check box stays checked.
        Assert.True(check.Checked);

        var label = new ToolStripStatusLabel();

        using (var form = new Form()) {
            form.Controls.Add(new StatusStrip { Items = { label } });
            form.Show();
            AppHelpers.SetStatusLabel(" título ", "mensagem ", label);
            // Title and message are trimmed, and the hidden text is put before, between and after
            // them.
            Assert.Equal(bhv(-2044617639) + "título" + bhv(-2044617639) + "mensagem" + bhv(-2044617639), label.Text);
            Assert.True(label.Visible);
            AppHelpers.HideStatusLabel(label);
            Assert.False(label.Visible);
        }
    }

    [Fact]
    public void PointsOffTheScreenMoveBackToTheCorner() {
        var bounds = Screen.PrimaryScreen.Bounds;
        Assert.Equal(new Point(100, 100), AppHelpers.EnsurePointOnScreen(new Point(100, 100)));
        Assert.Equal(new Point(bounds.Right - 20, 100), AppHelpers.EnsurePointOnScreen(new Point(bounds.Right - 20, 100)));
        // An x up to Right − 20 is kept. One pixel further is sent to (10, 10), as is (−500,
        // −500).
        Assert.Equal(new Point(10, 10), AppHelpers.EnsurePointOnScreen(new Point(bounds.Right - 19, 100)));
        Assert.Equal(new Point(10, 10), AppHelpers.EnsurePointOnScreen(new Point(-500, -500)));
    }

    [Fact]
    public void MessageWindowsReturnTheAnswerGiven() {
        var location = new Point(50, 50);
        TestHelpers.AnswerMessageBox("Yes");
        Assert.True(AppHelpers.ConfirmYesNo());
        TestHelpers.AnswerMessageBox("No");
        Assert.False(AppHelpers.ConfirmYesNo());
        TestHelpers.AnswerMessageBox("No");
        Assert.Equal(DialogResult.No, AppHelpers.ShowQuestionBox(location, "m", "t", 2));
        TestHelpers.AnswerMessageBox("Yes");
        Assert.Equal(DialogResult.Yes, AppHelpers.ShowQuestionBox(location, "m", "t", 1));
        TestHelpers.AnswerMessageBox("No");
        Assert.Equal(DialogResult.No, AppHelpers.ShowMessageWithDelay(location, "m", "t", MessageBoxDefaultButton.Button1, 60000));
        TestHelpers.AnswerMessageBox("OK");
        AppHelpers.ShowMessageNearPoint(location, "m", "t", MessageBoxIcon.Information);
        TestHelpers.AnswerMessageBox("OK");
        AppHelpers.ShowAutoClosingMessage(location, "m", 100, "t", MessageBoxIcon.Information);

        var watch = Stopwatch.StartNew();
        AppHelpers.ShowTimedMessage("m", 300, "t", location);
        // The timed message blocks for at least its 300 ms and leaves no open form with its title.
        Assert.True(watch.ElapsedMilliseconds >= 300);
        Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form.Text == "t");
    }

    [Fact]
    public void ClipboardHtmlHeaderOffsetsAreFilledIn() {
        // Os marcadores do cabeçalho, postos no fragmento, mostram o que cada um recebe
        var html = bhv(-2044507129) + "|" + bhv(-2044507113) + "|" + bhv(-2044507097) + "|" + bhv(-2044507081);
        var source = new Uri("http://apphelpers.test/pagina");
        AppHelpers.CopyErrorDetails(html, "título", source);

        var prefix = bhv(-2044506350) + string.Format(bhv(-2044506971), source);
        var header = bhv(-2044506145) + "título" + bhv(-2044506191);
        // The fragment begins after the prefix and the header. Its end is counted over html with
        // the markers still in it, and the whole HTML ends after the closing text.
        var fragmentStart = prefix.Length + header.Length;
        var fragmentEnd = fragmentStart + html.Length;
        var htmlEnd = fragmentEnd + bhv(-2044507064).Length;
        string offset(int value) => string.Format(bhv(-2044496560), value);
        var fragment = offset(prefix.Length) + "|" + offset(htmlEnd) + "|" + offset(fragmentStart) + "|" + offset(fragmentEnd);
        Assert.Equal(prefix + header + fragment + bhv(-2044507064), Clipboard.GetText(TextDataFormat.Html));

        AppHelpers.CopyErrorMessage("<b>erro</b>");
        Assert.Equal(bhv(-2044506350) + bhv(-2044506145) + bhv(-2044506168) + bhv(-2044506191) + "<b>erro</b>" + bhv(-2044507064), Clipboard.GetText(TextDataFormat.Html));
    }

    [Fact]
    public void ContrastMovesPixelsFromOrTowardMidGreyClamped() {
        var image = new Bitmap(4, 1, PixelFormat.Format24bppRgb);
        image.SetPixel(0, 0, Color.FromArgb(0, 100, 200));
        image.SetPixel(3, 0, Color.FromArgb(255, 128, 0));

        // The expected numbers fit v' = ((v/255 − 0.5) × ((100 + c)/100)² + 0.5) × 255, truncated
        // and clamped to 0–255. For v = 100 at c = 100: (0.392 − 0.5) × 4 + 0.5 = 0.069, and × 255
        // = 17.5 → 17. At c = −50 the factor is 0.25, and 0 becomes 95.
        var stronger = image.AdjustContrast(100);
        Assert.Equal(Color.FromArgb(0, 17, 255).ToArgb(), stronger.GetPixel(0, 0).ToArgb());
        Assert.Equal(Color.FromArgb(255, 129, 0).ToArgb(), stronger.GetPixel(3, 0).ToArgb());

        var softer = image.AdjustContrast(-50);
        Assert.Equal(Color.FromArgb(95, 120, 145).ToArgb(), softer.GetPixel(0, 0).ToArgb());
        Assert.Equal(Color.FromArgb(159, 127, 95).ToArgb(), softer.GetPixel(3, 0).ToArgb());

        // Com largura 5 cada linha leva um byte de enchimento, e o último pixel também é ajustado
        var padded = new Bitmap(5, 2, PixelFormat.Format24bppRgb);
        padded.SetPixel(4, 1, Color.FromArgb(200, 100, 0));
        // 200 → 255 and 100 → 17, as above, now in the last pixel before the padding byte.
        Assert.Equal(Color.FromArgb(255, 17, 0).ToArgb(), padded.AdjustContrast(100).GetPixel(4, 1).ToArgb());
    }

    [Fact]
    public void ParagraphsBetweenMarkersAreNumberedAndMarkersRemoved() {
        var editor = new RichEditControl {
            Text = "título\n" + bhv(-2044645339) + "um\ndois" + bhv(-2044644898) + "\nmeio\n" + bhv(-2044496850) + "três" + bhv(-2044496839) + "\nfim"
        };

        AppHelpers.ToggleNumberingBetweenMarkers(editor);
        // Each marked region is numbered from 1 on its own, the markers vanish, and paragraphs
        // outside them, like "meio", stay as they were.
        Assert.Equal("título\n1. um\n2. dois\nmeio\n1. três\nfim", editor.Text);
    }
}
