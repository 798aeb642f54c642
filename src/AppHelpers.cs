/*
 * Shared helpers for a Windows Forms application: connection settings, text and document-number
 * checks, file logging, dialog and control wiring, network checks, downloads and small system
 * queries. The connection fields at the top are set through the setter overloads and by
 * LoadProxySettings. IsUrlReachable and DownloadFile read those fields on every call to choose
 * between a direct client, the configured proxy and the registry fallback proxy. Many helpers
 * catch their own exceptions and return false, an empty string or a fallback value instead of
 * throwing. The data folder path is resolved once, during type initialization, and WriteLogEntry
 * builds its log paths from it. Most fixed texts, patterns and formats come from bhv calls with
 * numeric keys.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Media;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using static StringDecryptor;

public static class AppHelpers {
    #region Configurações de conexão

    /// <summary>
    /// Process-wide connection settings. Each one has a getter overload and a setter overload
    /// below, and nothing here validates the stored values.
    /// </summary>
    private static string serverUrl;
    private static string proxyHost;
    /// <summary>
    /// Only LoadProxySettings fills this, from the current user's registry. The last network branch
    /// uses it only when both the fallback host and the fallback port are non-empty.
    /// </summary>
    private static string fallbackProxyHost;
    /// <summary>
    /// Read as a flag by comparing it with the same fixed string that marks the proxy mode. Any
    /// other value, null included, sends local addresses through the proxy as well.
    /// </summary>
    private static string proxyBypassLocal;
    private static string proxyPort;
    private static string fallbackProxyPort;
    /// <summary>
    /// Used only when proxyUser is also non-empty. Otherwise the proxy is given the default Windows
    /// credentials.
    /// </summary>
    private static string proxyPassword;
    /// <summary>
    /// Compared with one fixed string in IsUrlReachable and DownloadFile. On a match, the proxy
    /// address gets a fixed prefix before host and port.
    /// </summary>
    private static string proxyType;
    /// <summary>
    /// Selects the network branch. One fixed value means no proxy, a second means the proxy built
    /// from host, port and credentials, and anything else, null included, falls through to the
    /// fallback proxy or the default handler.
    /// </summary>
    private static string proxyMode;
    private static string proxyUser;
    private static bool loggingEnabled;
    /// <summary>
    /// Starts with the same key that IsUrlReachable and DownloadFile treat as the no-proxy mode.
    /// HighlightNumericInputs compares this value, not proxyMode, when it decides whether to hook
    /// the mouse wheel.
    /// </summary>
    private static string defaultProxyMode = bhv(-2044684654);
    /// <summary>
    /// Set during type initialization. Static initializers run in textual order, so
    /// defaultProxyMode already holds its value, and any dialogs from EnsureDataFolder appear at
    /// that moment.
    /// </summary>
    private static readonly string dataFolderPath = EnsureDataFolder();

    /// <summary>
    /// Each setting is a pair of overloads with one name: called with an argument it stores the
    /// value, called without one it returns it. There is no locking, so a change is seen by every
    /// later call on any thread.
    /// </summary>
    public static string ServerUrl() => serverUrl;

    public static void ServerUrl(string value) => serverUrl = value;

    public static string ProxyHost() => proxyHost;

    public static void ProxyHost(string value) => proxyHost = value;

    public static string FallbackProxyHost() => fallbackProxyHost;

    public static void FallbackProxyHost(string value) => fallbackProxyHost = value;

    public static string ProxyBypassLocal() => proxyBypassLocal;

    public static void ProxyBypassLocal(string value) => proxyBypassLocal = value;

    public static string ProxyPort() => proxyPort;

    public static void ProxyPort(string value) => proxyPort = value;

    public static string FallbackProxyPort() => fallbackProxyPort;

    public static void FallbackProxyPort(string value) => fallbackProxyPort = value;

    public static string ProxyPassword() => proxyPassword;

    public static void ProxyPassword(string value) => proxyPassword = value;

    public static string ProxyType() => proxyType;

    public static void ProxyType(string value) => proxyType = value;

    public static string ProxyMode() => proxyMode;

    public static void ProxyMode(string value) => proxyMode = value;

    public static string ProxyUser() => proxyUser;

    public static void ProxyUser(string value) => proxyUser = value;

    public static string DefaultProxyMode() => defaultProxyMode;

    public static void DefaultProxyMode(string value) => defaultProxyMode = value;

    public static bool IsLoggingEnabled() => loggingEnabled;

    public static void IsLoggingEnabled(bool value) => loggingEnabled = value;

    /// <summary>
    /// Returns the path computed at type initialization, even when the folder was missing at that
    /// time.
    /// </summary>
    public static string DataFolderPath() => dataFolderPath;

    #endregion Configurações de conexão

    #region Funções de Uso Geral

    public static string PadStart(string text, int length) {
        var result = text;

        try {
            // Prepends the bhv(-2044675611) string until the length reaches the target. Text
            // already at or past that length comes back unchanged, and a null text is caught and
            // returned as null.
            while (result.Length < length) {
                result = bhv(-2044675611) + result;
            }
        } catch {
            result = text;
        }

        return result;
    }

    /// <summary>Verifica repetidamente se o arquivo está bloqueado; retorna true assim que ele estiver liberado</summary>
    public static bool WaitForFileUnlock(string path, int attempts) {
        // count holds the number of failed checks. With attempts 3 and a file that stays locked,
        // the file is checked 3 times, the loop sleeps 1 s twice and the method returns false;
        // attempts of 0 or less still checks once.
        var count = 0;

        do {
            // IsFileLocked also returns true for a missing file, because FileNotFoundException is
            // an IOException, so a nonexistent path waits through every attempt.
            if (IsFileLocked(path)) {
                count++;

                if (count < attempts) {
                    Thread.Sleep(1000);
                }
            } else {
                return true;
            }
        } while (count < attempts);

        return false;
    }

    /// <summary>Verifica se as coordenadas do form já estão dentro da área de trabalho</summary>
    /// <param name="location">Coordenada X e Y</param>
    /// <returns>Retorna a coordenada X (Width) e Y (Height) já validada</returns>
    public static Point EnsurePointOnScreen(Point location) {
        try {
            // With one screen spanning x 0..1920, x = -15 is accepted because the left limit is
            // -20. x = 1905 is rejected because the right limit is 1900, and any rejected point
            // becomes (10, 10).
            return Screen.AllScreens.Any(screen => location.X >= screen.Bounds.Left - 20 && location.X <= screen.Bounds.Right - 20 && location.Y >= screen.Bounds.Top - 20 && location.Y <= screen.Bounds.Bottom - 20) ? location : new Point(10, 10);
        } catch {
            // Any failure while reading screen bounds returns the same fallback point.
            return new Point(10, 10);
        }
    }

    /// <summary>Exibe um aviso quando a caixa de seleção é marcada</summary>
    /// <param name="sender">Caixa de seleção</param>
    public static void AcknowledgeCheckBox(object sender) {
        // sender must be a CheckBox, because any other object turns the as-cast into null and
        // throws. The message appears only when the box is checked, and the box is set checked
        // again once the modal dialog returns.
        if ((sender as CheckBox).Checked) {
            MessageBox.Show(bhv(-2044508179), AppInfo.ProductName());
            (sender as CheckBox).Checked = true;
        }
    }

    /// <summary>Pede se tem certeza de que deseja executar a ação do controle selecionado (tem que estar após a execução da ação do controle)</summary>
    public static bool ConfirmYesNo() {
        // Only the Yes button returns true. No, the only other button shown, returns false.
        if (MessageBox.Show(bhv(-2044508322), AppInfo.ProductName(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
            return true;
        }

        return false;
    }

    /// <summary>Verifica se a pasta de dados existe; se não existir, avisa e encerra o aplicativo</summary>
    /// <returns>Caminho da pasta de dados</returns>
    public static string EnsureDataFolder() {
        // The common application data folder and a fixed suffix are concatenated, not combined, so
        // any path separator has to be part of the suffix.
        var folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + bhv(-2044508299);

        // A missing folder is reported in two dialogs and Application.Exit is requested.
        // Application.Exit returns to the caller, so the path is returned anyway and later code
        // runs with a folder that does not exist.
        if (!Directory.Exists(folder)) {
            MessageBox.Show(bhv(-2044508411) + Environment.NewLine + bhv(-2044508986), AppInfo.ProductName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            MessageBox.Show(bhv(-2044509031), AppInfo.ProductName());
            Application.Exit();
        }

        return folder;
    }

    /// <summary>Faz a gravação de erros na pasta ProgramData</summary>
    /// <param name="text">Texto a ser salvo</param>
    public static void WriteLogEntry(string text) {
        // Every I/O error is swallowed, so logging never throws to the caller.
        try {
            // Both branches write the same line; the flag only chooses between append and
            // overwrite. The line joins a formatted timestamp, the Windows user name and the text
            // with fixed strings.
            if (File.Exists(DataFolderPath() + bhv(-2044633074))) {
                using (var file = new StreamWriter(DataFolderPath() + bhv(-2044633074), true)) {
                    file.WriteLine(string.Format(bhv(-2044509008), DateTime.Now) + bhv(-2044717681) + Environment.UserName + bhv(-2044509090) + text + bhv(-2044644496));
                }
            } else {
                using (var file = new StreamWriter(DataFolderPath() + bhv(-2044633074), false)) {
                    file.WriteLine(string.Format(bhv(-2044509008), DateTime.Now) + bhv(-2044717681) + Environment.UserName + bhv(-2044509090) + text + bhv(-2044644496));
                }
            }

            // After the write, a file larger than 600000 bytes is copied to a name built from the
            // data folder and the current time, then deleted, so the next entry starts a fresh
            // file. If that archive name already exists, File.Copy throws and the large file stays
            // in place.
            var fileInfo = new FileInfo(DataFolderPath() + bhv(-2044633074));

            if (fileInfo.Length > 600000) {
                File.Copy(DataFolderPath() + bhv(-2044633074), DataFolderPath() + string.Format(bhv(-2044509080), DateTime.Now) + bhv(-2044509066));
                File.Delete(DataFolderPath() + bhv(-2044633074));
            }
        } catch {
        }
    }

    /// <summary>Faz a gravação de erros no arquivo informado</summary>
    public static void AppendLogLine(string text, string path) {
        // Same line format and 600000-byte rotation as WriteLogEntry, but for any path. The
        // archive name is the full path plus fixed strings and the time, so the archive lands
        // beside the original. A null path skips both the write and the size check.
        try {
            if (File.Exists(path)) {
                using (var file = new StreamWriter(path, true)) {
                    file.WriteLine(string.Format(bhv(-2044509008), DateTime.Now) + bhv(-2044717681) + Environment.UserName + bhv(-2044509090) + text + bhv(-2044644496));
                }
            } else if (path != null) {
                using (var file = new StreamWriter(path, false)) {
                    file.WriteLine(string.Format(bhv(-2044509008), DateTime.Now) + bhv(-2044717681) + Environment.UserName + bhv(-2044509090) + text + bhv(-2044644496));
                }
            }

            if (path != null && new FileInfo(path).Length > 600000) {
                File.Copy(path, path + bhv(-2044717681) + string.Format(bhv(-2044509080), DateTime.Now) + bhv(-2044509168));
                File.Delete(path);
            }
        } catch {
        }
    }

    /// <summary>
    /// Runs exactly the same steps as AppendLogLine, with the same line format, threshold and
    /// archive name.
    /// </summary>
    public static void AppendLogRecord(string text, string path) {
        try {
            if (File.Exists(path)) {
                using (var file = new StreamWriter(path, true)) {
                    file.WriteLine(string.Format(bhv(-2044509008), DateTime.Now) + bhv(-2044717681) + Environment.UserName + bhv(-2044509090) + text + bhv(-2044644496));
                }
            } else if (path != null) {
                using (var file = new StreamWriter(path, false)) {
                    file.WriteLine(string.Format(bhv(-2044509008), DateTime.Now) + bhv(-2044717681) + Environment.UserName + bhv(-2044509090) + text + bhv(-2044644496));
                }
            }

            if (path != null && new FileInfo(path).Length > 600000) {
                File.Copy(path, path + bhv(-2044717681) + string.Format(bhv(-2044509080), DateTime.Now) + bhv(-2044509168));
                File.Delete(path);
            }
        } catch {
        }
    }

    /// <summary>Lista os arquivos da pasta que correspondem ao padrão informado</summary>
    public static List<string> ListMatchingFiles(string folder, string pattern) {
        // Only the top folder is searched. A missing or null folder gives an empty list instead of
        // an exception, while a null pattern still throws from EnumerateFiles.
        var files = new List<string>();

        if (Directory.Exists(folder)) {
            files.AddRange(Directory.EnumerateFiles(folder, pattern));
        }

        return files;
    }

    /// <summary>Coloca as iniciais de cada palavra em maiusculo ao mesmo tempo que deixa o resto em minúsculo</summary>
    public static string ToTitleCase(string text) => Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(text);

    /// <summary>Valida se o CNPJ é valido</summary>
    public static bool IsValidCnpj(string cnpj) {
        // Null or empty input returns false before any parsing. After non-digits are stripped,
        // only a string of exactly 14 digits is checked against its two check digits.
        if (string.IsNullOrEmpty(cnpj)) {
            return false;
        }

        int[] digits = new int[12];
        int i;
        var valid = true;

        // KeepDigitsOnly removes punctuation, so formatted and unformatted input are validated the
        // same way.
        cnpj = KeepDigitsOnly(cnpj);

        if (cnpj.Length == 14) {
            for (i = 0; i < 12; i++) {
                // Each of the first 12 characters is kept only if it occurs in the
                // bhv(-2044509151) string. Any other character marks the number invalid, although
                // the loop keeps running.
                if (bhv(-2044509151).Contains(cnpj.Substring(i, 1))) {
                    digits[i] = int.Parse(cnpj.Substring(i, 1));
                } else {
                    valid = false;
                }
            }

            if (valid) {
                // The first check digit uses weights 5,4,3,2,9,8,7,6,5,4,3,2. firstSum / 11 * 11
                // is integer division, so firstRemainder is firstSum mod 11. For example, sum 105
                // gives 99 and remainder 6, so the digit is 11 - 6 = 5; remainders 0 or 1 give 0.
                var firstSum = 5 * digits[0] + 4 * digits[1] + 3 * digits[2] + 2 * digits[3] + 9 * digits[4] + 8 * digits[5] + 7 * digits[6] + 6 * digits[7] + 5 * digits[8] + 4 * digits[9] + 3 * digits[10] + 2 * digits[11];
                var firstMultiple = firstSum / 11 * 11;
                var firstRemainder = firstSum - firstMultiple;
                var firstDigit = firstRemainder is 0 or 1 ? 0 : 11 - firstRemainder;

                // The second digit repeats the rule with weights 6,5,4,3,2,9,8,7,6,5,4,3. The
                // final weight 2 applies to the computed first digit, not to the 13th character.
                var secondSum = 6 * digits[0] + 5 * digits[1] + 4 * digits[2] + 3 * digits[3] + 2 * digits[4] + 9 * digits[5] + 8 * digits[6] + 7 * digits[7] + 6 * digits[8] + 5 * digits[9] + 4 * digits[10] + 3 * digits[11] + 2 * firstDigit;
                var secondMultiple = secondSum / 11 * 11;
                var secondRemainder = secondSum - secondMultiple;
                var secondDigit = secondRemainder is 0 or 1 ? 0 : 11 - secondRemainder;

                // Both computed digits must equal the 13th and 14th characters.
                if (firstDigit != int.Parse(cnpj.Substring(12, 1)) || secondDigit != int.Parse(cnpj.Substring(13, 1))) {
                    valid = false;
                }
            }
        } else if (cnpj.Length != 0) {
            valid = false;
        }

        return valid;
    }

    /// <summary>Compara duas versões; retorna 1 se a primeira for maior, 2 se a segunda for maior e 0 se forem iguais</summary>
    public static int CompareVersionStrings(string first, string second) {
        // Returns the codes 1, 2 or 0, not a negative, zero or positive value, so callers must
        // test for these exact numbers.
        int length, position;

        // Exactly four numeric parts are compared. A version with fewer parts leaves a null slot,
        // and int.Parse(null) throws when the comparison reaches it, which returns 0. A fifth part
        // overflows the array and also returns 0.
        var firstParts = new string[4];
        var secondParts = new string[4];

        try {
            var part = 0;
            length = 1;
            position = 0;

            // The scan goes one character at a time. Each non-separator extends the current run
            // and rewrites the slot with the run so far, and the separator from bhv(-2044644496)
            // moves on to the next slot. For parts 7, 12, 3 and 4, slot 1 is written as 1 and then
            // as 12.
            for (; position < first.Length; position++) {
                if (first.Substring(position, 1) != bhv(-2044644496)) {
                    firstParts[part] = first.Substring(position - length + 1, length).Trim();
                    length++;
                } else {
                    part++;
                    length = 1;
                }
            }

            part = 0;
            length = 1;
            position = 0;

            for (; position < second.Length; position++) {
                if (second.Substring(position, 1) != bhv(-2044644496)) {
                    secondParts[part] = second.Substring(position - length + 1, length).Trim();
                    length++;
                } else {
                    part++;
                    length = 1;
                }
            }

            // Parts are compared from most to least significant, and the first difference decides.
            // With parts 1,4,0,0 against 1,10,0,0, the second part gives 4 < 10, so the result is
            // 2. The comparison is numeric, so leading zeros and spaces make no difference.
            if (int.Parse(firstParts[0]) > int.Parse(secondParts[0])) {
                return 1;
            }

            if (int.Parse(secondParts[0]) > int.Parse(firstParts[0])) {
                return 2;
            }

            if (int.Parse(firstParts[1]) > int.Parse(secondParts[1])) {
                return 1;
            }

            if (int.Parse(secondParts[1]) > int.Parse(firstParts[1])) {
                return 2;
            }

            if (int.Parse(firstParts[2]) > int.Parse(secondParts[2])) {
                return 1;
            }

            if (int.Parse(secondParts[2]) > int.Parse(firstParts[2])) {
                return 2;
            }

            if (int.Parse(firstParts[3]) > int.Parse(secondParts[3])) {
                return 1;
            }

            if (int.Parse(secondParts[3]) > int.Parse(firstParts[3])) {
                return 2;
            }
        } catch {
            // Any parse failure is reported as equal, including non-numeric parts and a null
            // argument.
            return 0;
        }

        return 0;
    }

    /// <summary>Remove acentos e caracteres especiais do texto</summary>
    /// <param name="text">Texto a ser tratado</param>
    /// <param name="removeFormatting">Flag para remover a formatação</param>
    public static string NormalizeText(string text, bool removeFormatting) {
        // null becomes an empty string. Accents are mapped to plain letters first, so the
        // character filter below keeps those letters in their base form.
        if (text == null) {
            return string.Empty;
        }

        text = RemoveAccents(text).Trim();

        // With removeFormatting, only the fixed list of strings is deleted and every other
        // character stays. Without it, a whitelist keeps letters, digits, whitespace and _ . ; , -
        // / \ ( ) and drops everything else.
        if (removeFormatting) {
            text = text.Replace(bhv(-2044654354), string.Empty).Replace(bhv(-2044603331), string.Empty).Replace(bhv(-2044717943), string.Empty).Replace(bhv(-2044590611), string.Empty).Replace(bhv(-2044560398), string.Empty).Replace(bhv(-2044509136), string.Empty).Replace(bhv(-2044604214), string.Empty).Replace(bhv(-2044508728), string.Empty).Replace(bhv(-2044684402), string.Empty);
        } else {
            text = new string(text.Where(c => c == '_' || c == '.' || c == ';' || c == ',' || c == '-' || c == '/' || c == '\\' || c == '(' || c == ')' || char.IsLetter(c) || char.IsWhiteSpace(c) || char.IsDigit(c)).ToArray());
        }

        // Both branches end with the same replacement of one fixed string by another.
        return text.Replace(bhv(-2044717307), bhv(-2044656492));
    }

    /// <summary>Remove acentos e caracteres inválidos para nome de arquivo</summary>
    public static string SanitizeFileName(string text, bool replaceSpaces) {
        // RemoveAccents turns null into an empty string, so null input returns empty here. Spaces
        // become underscores only when replaceSpaces is true, and only after the trim, so leading
        // and trailing spaces never turn into underscores.
        text = RemoveAccents(text);

        text = text.Trim();
        text = text.Replace(bhv(-2044717943), string.Empty);
        text = text.Replace(bhv(-2044603331), string.Empty);
        text = text.Replace(bhv(-2044715084), string.Empty);
        text = text.Replace(bhv(-2044717911), string.Empty);
        text = text.Replace(bhv(-2044562641), string.Empty);

        text = text.Replace(bhv(-2044684402), string.Empty);
        text = text.Replace(bhv(-2044508728), string.Empty);
        text = text.Replace(bhv(-2044508736), string.Empty);
        text = text.Replace(bhv(-2044508712), string.Empty);
        text = text.Replace(bhv(-2044718219), string.Empty);

        if (replaceSpaces) {
            text = text.Replace(' ', '_');
        }

        return text;
    }

    /// <summary>Verifica se o computador possui bateria</summary>
    public static bool HasSystemBattery() {
        try {
            // Any status other than NoSystemBattery counts as having a battery, Unknown included.
            // An exception from the power query reports no battery.
            return SystemInformation.PowerStatus.BatteryChargeStatus != BatteryChargeStatus.NoSystemBattery;
        } catch {
            return false;
        }
    }

    public static string GetMachineName() {
        try {
            // Environment.MachineName throws when the name cannot be read; in that case an empty
            // string is returned.
            return Environment.MachineName;
        } catch {
            return string.Empty;
        }
    }

    /// <summary>
    /// Returns a new bitmap and leaves the source as it was. The factor is ((100 + contrast) /
    /// 100)^2, so 20 gives 1.44 and 0 gives 1. -100 gives 0, which maps every channel to 127.
    /// </summary>
    public static Bitmap AdjustContrast(this Bitmap image, int contrast) {
        int index;
        double blue, green, red;

        // The source is read as 24 bits per pixel, so each group of three bytes is blue, green and
        // red in that order. LockBits converts other source formats into this layout.
        var sourceData = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
        // The buffer covers Stride * Height bytes, rounded up to a multiple of 3 so the loop can
        // step in whole triplets. For example, 10 rows with a stride of 32 give 320 bytes, rounded
        // up to 321.
        var pixels = new byte[(sourceData.Stride * sourceData.Height + 2) / 3 * 3];
        Marshal.Copy(sourceData.Scan0, pixels, 0, sourceData.Stride * sourceData.Height);
        image.UnlockBits(sourceData);

        var factor = Math.Pow((100 + contrast) / 100.0, 2);

        for (index = 0; index + 2 < pixels.Length; index += 3) {
            // Each channel is scaled around the midpoint. A value of 200 with factor 1.44 gives
            // ((0.784 - 0.5) * 1.44 + 0.5) * 255 ≈ 231.9, which passes the clamp and is truncated
            // to 231 by the byte cast.
            blue = ((pixels[index] / 255.0 - 0.5) * factor + 0.5) * 255;
            green = ((pixels[index + 1] / 255.0 - 0.5) * factor + 0.5) * 255;
            red = ((pixels[index + 2] / 255.0 - 0.5) * factor + 0.5) * 255;

            // Clamping to 0..255 keeps out-of-range results away from the byte cast.
            if (blue > 255) {
                blue = 255;
            } else if (blue < 0) {
                blue = 0;
            }

            if (green > 255) {
                green = 255;
            } else if (green < 0) {
                green = 0;
            }

            if (red > 255) {
                red = 255;
            } else if (red < 0) {
                red = 0;
            }

            pixels[index] = (byte)blue;
            pixels[index + 1] = (byte)green;
            pixels[index + 2] = (byte)red;
        }

        // The pixels are written back through a 24-bit lock on the new bitmap. Copying Stride *
        // Height bytes works because both locks use the same width, height and format, so the
        // strides match.
        var result = new Bitmap(image.Width, image.Height);
        var resultData = result.LockBits(new Rectangle(0, 0, result.Width, result.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
        Marshal.Copy(pixels, 0, resultData.Scan0, resultData.Stride * resultData.Height);
        result.UnlockBits(resultData);

        return result;
    }

    /// <summary>
    /// Encoding.ASCII.GetBytes first turns every non-ASCII character into '?', so the conversion to
    /// the named encoding only ever sees 7-bit text.
    /// </summary>
    public static string ConvertAsciiEncoding(string text) => Encoding.GetEncoding(bhv(-2044508720)).GetString(Encoding.Convert(Encoding.ASCII, Encoding.GetEncoding(bhv(-2044508720)), Encoding.ASCII.GetBytes(text)));

    /// <summary>
    /// During Encoding.Convert, characters the named encoding lacks are replaced by its fallback;
    /// the bytes are then read back with that same encoding.
    /// </summary>
    public static string ConvertUtf8Encoding(string text) => Encoding.GetEncoding(bhv(-2044560177)).GetString(Encoding.Convert(Encoding.UTF8, Encoding.GetEncoding(bhv(-2044560177)), Encoding.UTF8.GetBytes(text)));

    public static string FormatDateSlashes(string date) {
        // Parsing uses the current culture, so the same input can give different dates on machines
        // with different settings. The result is formatted with a fixed format and then every '-'
        // becomes '/'. Unparseable or null input throws.
        date = DateTime.Parse(date).ToString(bhv(-2044556897));
        return date.Replace('-', '/');
    }

    /// <summary>Substitui os códigos de caracteres especiais pelos caracteres correspondentes</summary>
    public static string DecodeSpecialCharacters(string text) {
        // The replacements run in this order, and each one sees the output of the ones before it.
        // Reordering can change the result when one replacement produces text that a later one
        // searches for.
        text = text.Replace(bhv(-2044508692), bhv(-2044508675));
        text = text.Replace(bhv(-2044508683), bhv(-2044508798));
        text = text.Replace(bhv(-2044508774), bhv(-2044508757));
        text = text.Replace(bhv(-2044508765), bhv(-2044508752));
        text = text.Replace(bhv(-2044508856), bhv(-2044508839));
        text = text.Replace(bhv(-2044508847), bhv(-2044508818));
        text = text.Replace(bhv(-2044508826), bhv(-2044508809));
        text = text.Replace(bhv(-2044508913), bhv(-2044508900));
        text = text.Replace(bhv(-2044508908), bhv(-2044508894));
        text = text.Replace(bhv(-2044508870), bhv(-2044509496));
        text = text.Replace(bhv(-2044509504), bhv(-2044509474));
        text = text.Replace(bhv(-2044509482), bhv(-2044509465));
        text = text.Replace(bhv(-2044509441), bhv(-2044509556));
        text = text.Replace(bhv(-2044509540), bhv(-2044509564));
        text = text.Replace(bhv(-2044509523), bhv(-2044509510));
        text = text.Replace(bhv(-2044509518), bhv(-2044509629));
        text = text.Replace(bhv(-2044509605), bhv(-2044509592));
        text = text.Replace(bhv(-2044509600), bhv(-2044509583));
        text = text.Replace(bhv(-2044509687), bhv(-2044509690));
        text = text.Replace(bhv(-2044509666), bhv(-2044509649));
        text = text.Replace(bhv(-2044509657), bhv(-2044509643));
        text = text.Replace(bhv(-2044509235), bhv(-2044509221));
        text = text.Replace(bhv(-2044509229), bhv(-2044509215));
        text = text.Replace(bhv(-2044509191), bhv(-2044509194));
        text = text.Replace(bhv(-2044509298), bhv(-2044509286));
        text = text.Replace(bhv(-2044509294), bhv(-2044509279));
        text = text.Replace(bhv(-2044509255), bhv(-2044509260));
        text = text.Replace(bhv(-2044509364), bhv(-2044509349));
        text = text.Replace(bhv(-2044509357), bhv(-2044509330));
        text = text.Replace(bhv(-2044509338), bhv(-2044509324));
        text = text.Replace(bhv(-2044509425), bhv(-2044509414));
        text = text.Replace(bhv(-2044509422), bhv(-2044509408));
        return text;
    }

    /// <summary>
    /// Runs the same replacement list, in the same order, as DecodeSpecialCharacters.
    /// </summary>
    public static string DecodeSpecialCharactersLegacy(string text) {
        text = text.Replace(bhv(-2044508692), bhv(-2044508675));
        text = text.Replace(bhv(-2044508683), bhv(-2044508798));
        text = text.Replace(bhv(-2044508774), bhv(-2044508757));
        text = text.Replace(bhv(-2044508765), bhv(-2044508752));
        text = text.Replace(bhv(-2044508856), bhv(-2044508839));
        text = text.Replace(bhv(-2044508847), bhv(-2044508818));
        text = text.Replace(bhv(-2044508826), bhv(-2044508809));
        text = text.Replace(bhv(-2044508913), bhv(-2044508900));
        text = text.Replace(bhv(-2044508908), bhv(-2044508894));
        text = text.Replace(bhv(-2044508870), bhv(-2044509496));
        text = text.Replace(bhv(-2044509504), bhv(-2044509474));
        text = text.Replace(bhv(-2044509482), bhv(-2044509465));
        text = text.Replace(bhv(-2044509441), bhv(-2044509556));
        text = text.Replace(bhv(-2044509540), bhv(-2044509564));
        text = text.Replace(bhv(-2044509523), bhv(-2044509510));
        text = text.Replace(bhv(-2044509518), bhv(-2044509629));
        text = text.Replace(bhv(-2044509605), bhv(-2044509592));
        text = text.Replace(bhv(-2044509600), bhv(-2044509583));
        text = text.Replace(bhv(-2044509687), bhv(-2044509690));
        text = text.Replace(bhv(-2044509666), bhv(-2044509649));
        text = text.Replace(bhv(-2044509657), bhv(-2044509643));
        text = text.Replace(bhv(-2044509235), bhv(-2044509221));
        text = text.Replace(bhv(-2044509229), bhv(-2044509215));
        text = text.Replace(bhv(-2044509191), bhv(-2044509194));
        text = text.Replace(bhv(-2044509298), bhv(-2044509286));
        text = text.Replace(bhv(-2044509294), bhv(-2044509279));
        text = text.Replace(bhv(-2044509255), bhv(-2044509260));
        text = text.Replace(bhv(-2044509364), bhv(-2044509349));
        text = text.Replace(bhv(-2044509357), bhv(-2044509330));
        text = text.Replace(bhv(-2044509338), bhv(-2044509324));
        text = text.Replace(bhv(-2044509425), bhv(-2044509414));
        text = text.Replace(bhv(-2044509422), bhv(-2044509408));
        return text;
    }

    public static long ToUnixSeconds(DateTime date) {
        // DateTime subtraction ignores Kind, so the date's clock value is treated as UTC. A date
        // one day after the epoch gives 86400, and fractions of a second are truncated toward
        // zero.
        var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return (long)(date - epoch).TotalSeconds;
    }

    public static string EncodeSpecialCharacters(string text) {
        // null becomes an empty string. The first replacement is the same one that ends
        // NormalizeText. Most of the search strings that follow are replacement outputs of
        // DecodeSpecialCharacters, so decoded characters are turned into this method's codes, one
        // step at a time.
        if (text == null) {
            return string.Empty;
        }

        text = text.Replace(bhv(-2044717307), bhv(-2044656492));
        text = text.Replace(bhv(-2044508675), bhv(-2044509384));
        text = text.Replace(bhv(-2044508900), bhv(-2044509385));
        text = text.Replace(bhv(-2044508818), bhv(-2044510014));
        text = text.Replace(bhv(-2044508894), bhv(-2044509999));
        text = text.Replace(bhv(-2044508798), bhv(-2044509972));
        text = text.Replace(bhv(-2044509474), bhv(-2044509957));
        text = text.Replace(bhv(-2044508757), bhv(-2044509962));
        text = text.Replace(bhv(-2044508752), bhv(-2044510075));
        text = text.Replace(bhv(-2044508809), bhv(-2044510064));
        text = text.Replace(bhv(-2044509496), bhv(-2044510033));
        text = text.Replace(bhv(-2044508839), bhv(-2044510022));
        text = text.Replace(bhv(-2044509465), bhv(-2044510135));
        text = text.Replace(bhv(-2044510140), bhv(-2044510116));
        text = text.Replace(bhv(-2044509556), bhv(-2044510101));
        text = text.Replace(bhv(-2044509649), bhv(-2044510106));
        text = text.Replace(bhv(-2044509643), bhv(-2044510091));
        text = text.Replace(bhv(-2044509583), bhv(-2044510208));
        text = text.Replace(bhv(-2044509564), bhv(-2044510177));
        text = text.Replace(bhv(-2044509215), bhv(-2044510166));
        text = text.Replace(bhv(-2044509510), bhv(-2044510151));
        text = text.Replace(bhv(-2044509629), bhv(-2044510156));
        text = text.Replace(bhv(-2044509221), bhv(-2044509757));
        text = text.Replace(bhv(-2044509690), bhv(-2044509730));
        text = text.Replace(bhv(-2044509592), bhv(-2044509715));
        text = text.Replace(bhv(-2044509194), bhv(-2044509704));
        text = text.Replace(bhv(-2044509705), bhv(-2044509809));
        return text;
    }

    public static string DecodeSpecialCharactersIgnoreCase(string text) {
        // Uses ReplaceWithComparison with OrdinalIgnoreCase, so codes match in any letter case.
        // Most outputs are search strings of EncodeSpecialCharacters, and the last three codes are
        // deleted outright.
        if (text == null) {
            return string.Empty;
        }

        text = text.ReplaceWithComparison(bhv(-2044509798), bhv(-2044717307), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044509804), bhv(-2044508675), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044509789), bhv(-2044508900), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044509762), bhv(-2044508818), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044509875), bhv(-2044508894), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044509864), bhv(-2044508798), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044509865), bhv(-2044509474), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044509854), bhv(-2044508757), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044509839), bhv(-2044508752), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044509940), bhv(-2044508809), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044509925), bhv(-2044509496), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044509930), bhv(-2044508839), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044509915), bhv(-2044509465), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044509904), bhv(-2044510140), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044506417), bhv(-2044509556), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044506406), bhv(-2044509649), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044506391), bhv(-2044509643), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044506396), bhv(-2044509583), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044506381), bhv(-2044509564), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044506482), bhv(-2044509215), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044506467), bhv(-2044509510), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044506456), bhv(-2044509629), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044506457), bhv(-2044509221), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044506446), bhv(-2044509690), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044506559), bhv(-2044509592), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044506532), bhv(-2044509194), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044506517), bhv(-2044509705), StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044506522), string.Empty, StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044506512), string.Empty, StringComparison.OrdinalIgnoreCase);
        text = text.ReplaceWithComparison(bhv(-2044506613), string.Empty, StringComparison.OrdinalIgnoreCase);

        return text;
    }

    public static string ToTenthsString(string value, string defaultValue) {
        try {
            // The value is parsed with the current culture, multiplied by 10, rounded with
            // Math.Round's default round-to-even rule and written with invariant digits. A value
            // of 1.5 gives 15 and 0.26 gives 3, while 0.25 gives 2 because 2.5 rounds to the even
            // 2. Parse failures, null included, return defaultValue.
            var tenths = Math.Round(float.Parse(value) * 10f);
            return tenths.ToString(CultureInfo.InvariantCulture);
        } catch {
            return defaultValue;
        }
    }

    /// <summary>Copia os arquivos de uma pasta para outra</summary>
    /// <param name="source">Pasta de origem</param>
    /// <param name="destination">Pasta de destino</param>
    /// <param name="overwrite">Sobrescrever os arquivos já existentes no destino</param>
    /// <returns>True se concluiu ou False se falhou</returns>
    public static bool CopyDirectoryFiles(string source, string destination, bool overwrite) {
        try {
            // The destination is created first when it is missing. Only top-level files that match
            // the fixed pattern are copied; subfolders are ignored.
            if (!Directory.Exists(destination) && destination != null) {
                Directory.CreateDirectory(destination);
            }

            if (overwrite) {
                foreach (var file in Directory.EnumerateFiles(source, bhv(-2044506622))) {
                    // The target path is destination, a fixed string and the file name,
                    // concatenated rather than combined.
                    File.Copy(file, destination + bhv(-2044717943) + Path.GetFileName(file), true);
                }
            } else {
                // Without overwrite, files that already exist at the target are skipped silently
                // instead of failing the copy.
                foreach (var file in Directory.EnumerateFiles(source, bhv(-2044506622))) {
                    if (!File.Exists(destination + bhv(-2044717943) + Path.GetFileName(file))) {
                        File.Copy(file, destination + bhv(-2044717943) + Path.GetFileName(file));
                    }
                }
            }

            return true;
        } catch (Exception ex) {
            // The first failure ends the loop, and files copied before it stay in place. The
            // dialog names both folders and the exception message, and the method returns false.
            MessageBox.Show(bhv(-2044506596) + Environment.NewLine + source + Environment.NewLine + bhv(-2044506561) + Environment.NewLine + destination + Environment.NewLine + Environment.NewLine + bhv(-2044629380) + Environment.NewLine + Environment.NewLine + ex.Message, bhv(-2044664287), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }

    /// <summary>
    /// Copies the HTML with the default title and no source address.
    /// </summary>
    public static void CopyErrorMessage(string html) => CopyErrorDetails(html, null, null);

    public static void CopyErrorDetails(string html, string title, Uri sourceUrl) {
        // Builds clipboard data in the Windows HTML clipboard format: a header holding four byte
        // offsets, followed by the document that surrounds the fragment.
        title ??= bhv(-2044506168);

        var builder = new StringBuilder();
        var header = bhv(-2044506145) + title + bhv(-2044506191);

        builder.Append(bhv(-2044506350));

        if (sourceUrl != null) {
            builder.AppendFormat(bhv(-2044506971), sourceUrl);
        }

        // Offsets are counted in UTF-8 bytes, not characters, because the format measures byte
        // positions. For example, a title or body containing é moves every later offset by 2 for
        // that one character.
        var htmlStart = Encoding.UTF8.GetByteCount(builder.ToString());
        builder.Append(header);

        var fragmentStart = Encoding.UTF8.GetByteCount(builder.ToString());
        builder.Append(html);

        var fragmentEnd = Encoding.UTF8.GetByteCount(builder.ToString());
        builder.Append(bhv(-2044507064));

        var htmlEnd = Encoding.UTF8.GetByteCount(builder.ToString());
        // The placeholders are replaced only after all four offsets are measured. Each formatted
        // offset must therefore have the same length as the placeholder it replaces, or every
        // later offset would be off.
        builder.Replace(bhv(-2044507129), FormatOffset(htmlStart));
        builder.Replace(bhv(-2044507113), FormatOffset(htmlEnd));
        builder.Replace(bhv(-2044507097), FormatOffset(fragmentStart));
        builder.Replace(bhv(-2044507081), FormatOffset(fragmentEnd));

        var clipboardText = builder.ToString();

        try {
            // A failure to clear is ignored. SetText below is not guarded, so a clipboard held
            // open by another process throws to the caller.
            Clipboard.Clear();
        } catch {
        }

        Clipboard.SetText(clipboardText, TextDataFormat.Html);
    }

    /// <summary>Substitui o conteúdo entre duas tags informadas por outro conteúdo</summary>
    public static string ReplaceBetweenMarkers(string text, string tag, string value) {
        try {
            // Finds only the exact sequence of marker, tag, marker, value and one closing string,
            // and swaps that closing string for another, keeping tag and value. WrapWithMarkers
            // builds the replacement form. A null text is caught and returned as null.
            return text.Replace(bhv(-2044506681) + tag + bhv(-2044506644) + value + bhv(-2044506627), bhv(-2044506681) + tag + bhv(-2044506644) + value + bhv(-2044506739));
        } catch {
            return text;
        }
    }

    /// <summary>Valida o CPF</summary>
    /// <param name="cpf">CPF</param>
    /// <returns>True se Válido ou False não válido</returns>
    public static bool IsValidCpf(string cpf) {
        // Null or empty input returns false. After non-digits are stripped, exactly 11 digits are
        // required.
        if (string.IsNullOrEmpty(cpf)) {
            return false;
        }

        int secondDigit;
        bool valid;

        try {
            cpf = KeepDigitsOnly(cpf);

            if (cpf.Length != 11) {
                return false;
            }

            var d1 = int.Parse(cpf.Substring(0, 1));
            var d2 = int.Parse(cpf.Substring(1, 1));
            var d3 = int.Parse(cpf.Substring(2, 1));
            var d4 = int.Parse(cpf.Substring(3, 1));
            var d5 = int.Parse(cpf.Substring(4, 1));
            var d6 = int.Parse(cpf.Substring(5, 1));
            var d7 = int.Parse(cpf.Substring(6, 1));
            var d8 = int.Parse(cpf.Substring(7, 1));
            var d9 = int.Parse(cpf.Substring(8, 1));

            // The first check digit weights the first nine digits from 10 down to 2. A sum of 200
            // leaves 200 % 11 = 2, giving 11 - 2 = 9, and results of 10 or 11 become 0.
            var firstDigit = d9 * 2 + d8 * 3 + d7 * 4 + d6 * 5 + d5 * 6 + d4 * 7 + d3 * 8 + d2 * 9 + d1 * 10;

            firstDigit = 11 - firstDigit % 11;

            if (firstDigit >= 10) {
                firstDigit = 0;
            }

            // The second digit weights the nine digits from 11 down to 3 and the computed first
            // digit by 2. A sum of 209 leaves 0, so 11 - 0 = 11, which becomes 0.
            secondDigit = firstDigit * 2 + d9 * 3 + d8 * 4 + d7 * 5 + d6 * 6 + d5 * 7 + d4 * 8 + d3 * 9 + d2 * 10 + d1 * 11;

            secondDigit = 11 - secondDigit % 11;

            if (secondDigit >= 10) {
                secondDigit = 0;
            }

            // The two computed digits are compared, as a two-character string, with the 10th and
            // 11th characters.
            var calculated = firstDigit.ToString() + secondDigit.ToString();
            var informed = cpf.Substring(9, 1) + cpf.Substring(10, 1);

            valid = calculated == informed;
        } catch {
            valid = false;
        }

        return valid;
    }

    /// <summary>
    /// Concatenates fixed fragments around the six columns in argument order, inserting the values
    /// exactly as given, with no escaping. With emphasize, a fixed prefix opens the row and a fixed
    /// separator goes before column4; otherwise both are empty.
    /// </summary>
    public static string BuildHtmlSection(string column1, string column2, string column3, string column4, string column5, string column6, bool emphasize) {
        string prefix, separator;

        if (emphasize) {
            prefix = bhv(-2044506727);
            separator = bhv(-2044617639);
        } else {
            prefix = string.Empty;
            separator = string.Empty;
        }

        var html = string.Empty;

        html = html + prefix + bhv(-2044506708);
        html = html + bhv(-2044506848) + column1 + bhv(-2044507514);
        html = html + bhv(-2044507557) + column2 + bhv(-2044506848) + column3 + bhv(-2044507531) + separator + column4;
        html = html + bhv(-2044645316) + column5 + bhv(-2044645316) + column6 + bhv(-2044507621);

        return html;
    }

    /// <summary>
    /// Mind the parameter order: emphasize comes before column5, and column5 is written before
    /// column3, right after the separator.
    /// </summary>
    public static string BuildHtmlLine(string column1, string column2, string column3, string column4, bool emphasize, string column5) {
        string prefix, separator;

        if (emphasize) {
            prefix = bhv(-2044506727);
            separator = bhv(-2044617639);
        } else {
            prefix = string.Empty;
            separator = string.Empty;
        }

        var html = string.Empty;

        html = html + prefix + bhv(-2044507603) + column1 + bhv(-2044507139) + column2;
        html = html + bhv(-2044507256) + separator + column5 + column3 + bhv(-2044645316) + column4 + bhv(-2044507621);

        return html;
    }

    /// <summary>
    /// Same prefix and separator rules as BuildHtmlSection. Here column1 to column3 are joined by
    /// one repeated fragment, and the row starts with a different opening fragment.
    /// </summary>
    public static string BuildHtmlParagraph(string column1, string column2, string column3, string column4, string column5, string column6, bool emphasize) {
        string prefix, separator;

        if (emphasize) {
            prefix = bhv(-2044506727);
            separator = bhv(-2044617639);
        } else {
            prefix = string.Empty;
            separator = string.Empty;
        }

        var html = string.Empty;

        html = html + prefix + bhv(-2044507603) + column1 + bhv(-2044507139) + column2 + bhv(-2044507139) + column3;
        html = html + bhv(-2044507531) + separator + column4 + bhv(-2044645316) + column5 + bhv(-2044645316) + column6 + bhv(-2044507621);

        return html;
    }

    /// <summary>
    /// null text stays null. An empty or null oldValue returns the text unchanged; this also
    /// prevents an endless loop, because IndexOf finds an empty string at every position.
    /// </summary>
    public static string ReplaceWithComparison(this string text, string oldValue, string newValue, StringComparison comparison) {
        if (text == null) {
            return null;
        }

        if (string.IsNullOrEmpty(oldValue)) {
            return text;
        }

        // Capacity starts at the text length, capped at 4096; the builder grows beyond that as
        // needed.
        var builder = new StringBuilder(Math.Min(4096, text.Length));
        var position = 0;

        while (true) {
            // Scanning resumes after each match, so inserted text is never scanned again:
            // replacing x with xx in axbx gives axxbxx.
            var found = text.IndexOf(oldValue, position, comparison);

            if (found < 0) {
                break;
            }

            builder.Append(text, position, found - position);
            builder.Append(newValue);

            position = found + oldValue.Length;
        }

        // The tail after the last match is appended last, or the whole text if nothing matched.
        builder.Append(text, position, text.Length - position);

        return builder.ToString();
    }

    /// <summary>
    /// Returns true when either of two time servers is within 6 hours of the local clock. The
    /// second server is queried only when the first one fails or differs by 6 hours or more.
    /// </summary>
    public static bool IsClockAccurate() {
        var matches = 0;

        try {
            var now = DateTime.Now;

            try {
                var serverTime = GetNetworkTime(bhv(-2044507235));
                // now is local time, while GetNetworkTime returns a UTC-based value, so the
                // difference also contains the machine's UTC offset.
                var difference = now - serverTime;

                if (Math.Abs(difference.TotalHours) < 6) {
                    matches++;
                }
            } catch {
            }

            try {
                if (matches == 0) {
                    var secondServerTime = GetNetworkTime(bhv(-2044507229));

                    if (Math.Abs((now - secondServerTime).TotalHours) < 6) {
                        matches++;
                    }
                }
            } catch {
            }

            return matches >= 1;
        } catch {
            return false;
        }
    }

    /// <summary>
    /// Walks the control tree recursively. Only controls whose exact type is NumericUpDown are
    /// wired, so derived types are searched as containers instead. Each call adds the handlers
    /// again, so calling it twice on the same form makes every handler run twice.
    /// </summary>
    public static void HighlightNumericInputs(Control container) {
        foreach (Control control in container.Controls) {
            if (control.GetType() == typeof(NumericUpDown)) {
                // The red text stays until ResetNumericForeColor runs on the first text change.
                control.ForeColor = Color.Red;
                (control as NumericUpDown).Leave += ResetEmptyNumeric;
                (control as NumericUpDown).TextChanged += ResetNumericForeColor;
                (control as NumericUpDown).GotFocus += SelectNumericText;
                (control as NumericUpDown).KeyPress += FilterNumericKeyPress;

                // The wheel hook depends on the shared DefaultProxyMode value, not on any
                // per-control flag. While that value equals the string that also marks the proxy
                // mode, the wheel still changes the numeric value.
                if (DefaultProxyMode() != bhv(-2044716021)) {
                    (control as NumericUpDown).MouseWheel += FocusParentOnWheel;
                }
            } else {
                HighlightNumericInputs(control);
            }
        }
    }

    /// <summary>Remove todos os arquivos e subpastas</summary>
    public static void ClearDirectoryContents(string folder) {
        // Deletes matching top-level files first, then each subfolder recursively. A missing
        // folder or a locked file throws to the caller and stops the rest of the deletion.
        foreach (var file in Directory.EnumerateFiles(folder, bhv(-2044506622))) {
            File.Delete(file);
        }

        foreach (var directory in Directory.EnumerateDirectories(folder, bhv(-2044506622))) {
            Directory.Delete(directory, true);
        }
    }

    public static void DeleteMatchingFiles(string folder, string prefix, string extension) {
        // The search pattern is prefix, a fixed string and extension, matched in the top folder
        // only.
        foreach (var file in Directory.EnumerateFiles(folder, prefix + bhv(-2044507212) + extension)) {
            File.Delete(file);
        }
    }

    /// <summary>Corrige problema do zoom ao rolar o mouse sobre um controle</summary>
    public static void FocusParentOnWheel(object sender, EventArgs e) {
        ((HandledMouseEventArgs)e).Handled = true;

        // Before this point the wheel event has been marked handled, so the control does not
        // change its own value. Focus then moves to the parent, and a missing parent is ignored. e
        // must be a HandledMouseEventArgs, because that cast sits outside the try.
        try {
            (sender as Control).Parent.Focus();
        } catch {
        }
    }

    public static void HookComboBoxMouseWheel(Control container) {
        // Same recursive walk as HighlightNumericInputs. Controls whose exact type is ComboBox get
        // the wheel handler, so the wheel moves focus to the parent instead of changing the
        // selection. Repeated calls add the handler again.
        foreach (Control control in container.Controls) {
            if (control.GetType() == typeof(ComboBox)) {
                (control as ComboBox).MouseWheel += FocusParentOnWheel;
            } else {
                HookComboBoxMouseWheel(control);
            }
        }
    }

    public static double GetFormDpi(Form form) {
        try {
            // Reads the horizontal DPI from a temporary Graphics, which is disposed after use. 96
            // is returned when creating the Graphics fails.
            using (var graphics = form.CreateGraphics()) {
                return graphics.DpiX;
            }
        } catch {
            return 96.0;
        }
    }

    public static bool IsValidUrl(string url) {
        try {
            // The pattern and options are fixed. IgnorePatternWhitespace makes the regex ignore
            // unescaped spaces in the pattern. A null url makes Regex throw, which returns false.
            return Regex.IsMatch(url, bhv(-2044507313), RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
        } catch {
            return false;
        }
    }

    public static bool MatchesLoosePattern(string text) {
        try {
            // IsUrlReachable uses this test to pick the HTTP path. Text that fails it but passes
            // IsValidUrl is checked as a file path.
            return Regex.IsMatch(text, bhv(-2044507933), RegexOptions.IgnoreCase);
        } catch {
            return false;
        }
    }

    public static bool MatchesStrictPattern(string text) {
        if (string.IsNullOrEmpty(text)) {
            return false;
        }

        try {
            return Regex.IsMatch(text, bhv(-2044508109), RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
        } catch {
            return false;
        }
    }

    /// <summary>Corrige os campos que só permitem números e se possuir decimal permite ponto</summary>
    public static void FilterNumericKeyPress(object sender, KeyPressEventArgs e) {
        // Digits and control keys such as Backspace always pass. Any other key passes only if it
        // is the culture's decimal separator and the control allows decimal places. Rejected keys
        // are marked handled, play a system sound and beep on a background task, so the UI thread
        // does not wait for Console.Beep.
        try {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar)) {
                // Convert.ToChar throws when the culture's separator is longer than one character;
                // the catch then lets the key through.
                var separator = Convert.ToChar(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                if (e.KeyChar != separator || (sender as NumericUpDown).DecimalPlaces == 0) {
                    e.Handled = true;

                    SystemSounds.Asterisk.Play();
                    Task.Run(() => Console.Beep());
                }
            }
        } catch {
            e.Handled = false;
        }
    }

    public static void SetStatusLabel(string title, string message, ToolStripLabel label) {
        // Title and message are trimmed and joined with the same fixed string on both sides; a
        // null title or message throws. DoEvents handles pending messages so the label repaints
        // during long work on the UI thread, which also lets other queued events run inside this
        // call.
        label.Text = bhv(-2044617639) + title.Trim() + bhv(-2044617639) + message.Trim() + bhv(-2044617639);
        label.Visible = true;
        Application.DoEvents();
    }

    /// <summary>Mostra uma mensagem de tempo com milissegundo e se precisar as coordenadas da mensagem</summary>
    /// <param name="message">Texto a aparecer na mensagem</param>
    /// <param name="duration">Tempo que deve ficar visível a janela com o texto</param>
    /// <param name="title">Título da janela</param>
    /// <param name="location">Informar X e Y da posição da janela ou o valor padrão</param>
    public static void ShowTimedMessage(string message, int duration, string title, Point location) {
        // Blocks the calling thread for duration milliseconds while the form is visible. The form
        // is shown modeless and closed at the end, and only the explicit Update paints it in
        // between.
        var form = new Form();
        var label = new Label();

        form.TopMost = true;
        form.Text = title;
        form.MaximizeBox = false;
        form.MinimizeBox = false;
        form.ControlBox = false;
        form.FormBorderStyle = FormBorderStyle.FixedSingle;
        form.Cursor = Cursors.WaitCursor;
        form.ShowIcon = false;
        form.ShowInTaskbar = false;

        label.Parent = form;
        form.Width = 360;

        label.AutoSize = true;
        // Equal minimum and maximum widths make the label wrap at the form width minus 30 and grow
        // downward.
        label.MinimumSize = new Size(form.Width - 30, 0);
        label.MaximumSize = new Size(form.Width - 30, 0);
        label.Left = 8;
        label.Top = 12;
        label.Font = new Font(bhv(-2044684284), 12.0f, FontStyle.Bold);
        label.ForeColor = Color.MidnightBlue;
        label.TextAlign = ContentAlignment.TopCenter;
        label.Text = message;

        // The height fits the wrapped label plus margins and is then clamped to 95..600; a label
        // 40 pixels high gives 12 + 40 + 60 = 112.
        form.Height = label.Top + label.Height + 60;

        if (form.Height < 95) {
            form.Height = 95;
        }

        if (form.Height > 600) {
            form.Height = 600;
        }

        // A non-default location is used only to pick the screen. The form is placed there so
        // Screen.FromControl finds that monitor, and the form is then centered on it.
        if (location != default) {
            form.StartPosition = FormStartPosition.Manual;
            form.Location = location;

            var bounds = Screen.FromControl(form).Bounds;

            form.Top = bounds.Top + bounds.Height / 2 - form.Height / 2;
            form.Left = bounds.Left + bounds.Width / 2 - form.Width / 2;
        } else {
            form.StartPosition = FormStartPosition.CenterScreen;
        }

        form.Show();
        form.Update();

        Thread.Sleep(duration);

        form.Close();
    }

    public static void ShowAutoClosingMessage(Point location, string message, int duration, string title, MessageBoxIcon icon) {
        // A zero-size owner form at location positions the message box. The timer continuation
        // runs on the current synchronization context, so this must be called on the UI thread,
        // since FromCurrentSynchronizationContext throws when there is none. Closing the owner
        // after duration milliseconds closes the modal box along with it.
        var owner = new Form() { Size = new Size(0, 0), StartPosition = FormStartPosition.Manual, Location = location };

        // Fecha a caixa se ultrapassar o tempo determinado
        Task.Delay(TimeSpan.FromMilliseconds(duration)).ContinueWith(_ => owner.Close(), TaskScheduler.FromCurrentSynchronizationContext());
        MessageBox.Show(owner, message, title, MessageBoxButtons.OK, icon);
    }

    /// <summary>
    /// Same timed owner as ShowAutoClosingMessage, but with Yes and No buttons. The chosen button
    /// is returned when the user answers before the timer closes the owner.
    /// </summary>
    public static DialogResult ShowMessageWithDelay(Point location, string message, string title, MessageBoxDefaultButton defaultButton, int duration) {
        var owner = new Form() { Size = new Size(0, 0), StartPosition = FormStartPosition.Manual, Location = location };

        // Fecha a caixa se ultrapassar o tempo determinado
        Task.Delay(TimeSpan.FromMilliseconds(duration)).ContinueWith(_ => owner.Close(), TaskScheduler.FromCurrentSynchronizationContext());
        return MessageBox.Show(owner, message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton);
    }

    public static void ShowMessageNearPoint(Point location, string message, string title, MessageBoxIcon icon) {
        // A topmost owner at location keeps the box above other windows. Nothing closes this box
        // automatically.
        MessageBox.Show(new Form() { TopMost = true, StartPosition = FormStartPosition.Manual, Location = location }, message, title, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1);
    }

    public static DialogResult ShowQuestionBox(Point location, string message, string title, int defaultButton) {
        // Only 2 makes the second button the default; any other number, 0 and 3 included, selects
        // the first.
        if (defaultButton == 2) {
            return MessageBox.Show(new Form() { TopMost = true, StartPosition = FormStartPosition.Manual, Location = location }, message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }

        return MessageBox.Show(new Form() { TopMost = true, StartPosition = FormStartPosition.Manual, Location = location }, message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
    }

    /// <summary>
    /// Expands a start-end range into a list of whole numbers. Text without a hyphen is returned
    /// after the two cleanup replacements.
    /// </summary>
    public static string ExpandNumericRange(string range) {
        var result = string.Empty;

        try {
            // One string is first rewritten as the bhv(-2044717681) string and another one is
            // removed, so the split below looks for that single string.
            range = range.Replace(bhv(-2044507668), bhv(-2044717681));
            range = range.Replace(bhv(-2044717307), string.Empty);

            if (range.Contains('-')) {
                // Start and end are parsed as floats with the current culture, from the text
                // before and after the first split string. A range from 3 to 6 yields 3, 4, 5 and
                // 6 joined by the bhv(-2044603339) string, and a start above the end yields an
                // empty string.
                var start = float.Parse(range.Substring(0, range.IndexOf(bhv(-2044717681), StringComparison.CurrentCulture)));

                var end = float.Parse(range.Substring(range.IndexOf(bhv(-2044717681), StringComparison.CurrentCulture) + 1, range.Length - range.IndexOf(bhv(-2044717681), StringComparison.CurrentCulture) - 1));

                for (var number = start; number <= end; number++) {
                    if (!string.IsNullOrEmpty(result)) {
                        result += bhv(-2044603339);
                    }

                    // Math.Truncate drops the fraction, so a start of 2.7 with an end of 5 gives
                    // 2, 3 and 4.
                    result += Math.Truncate(number).ToString(CultureInfo.InvariantCulture);
                }

                return result;
            }

            return range;
        } catch (Exception) {
            // Parse errors and a null range return an empty string.
            return string.Empty;
        }
    }

    /// <summary>Verifica se o arquivo está em uso</summary>
    /// <param name="path">Caminho e nome do arquivo</param>
    /// <returns>Verdadeiro se estiver aberto e falso se estiver liberado</returns>
    public static bool IsFileLocked(string path) {
        try {
            // Opening for read with default sharing fails with an IOException while another
            // process holds the file. FileNotFoundException and DirectoryNotFoundException are
            // IOExceptions too, so missing paths also report true. Other errors, such as access
            // denied, propagate to the caller.
            new FileStream(path, FileMode.Open, FileAccess.Read).Close();
            return false;
        } catch (IOException) {
            return true;
        }
    }

    public static bool IsFileInUse(string path) {
        var inUse = false;

        try {
            // Tries an exclusive read-write open. OpenOrCreate creates an empty file when the path
            // does not exist, so checking a missing path leaves a new file behind and returns
            // false.
            File.Open(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None).Close();
        } catch (IOException) {
            inUse = true;
        }

        return inUse;
    }

    /// <summary>
    /// Builds the same marker form that ReplaceBetweenMarkers writes as its replacement.
    /// </summary>
    public static string WrapWithMarkers(string tag, string value) => bhv(-2044506681) + tag + bhv(-2044506644) + value + bhv(-2044506739);

    /// <summary>Alterar a primeira letra para maiusculo</summary>
    /// <param name="text">Nome</param>
    /// <returns>Texto com a primeira letra em maiúsculo</returns>
    public static string CapitalizeFirstLetter(string text) {
        // Only the first character changes case, and the rest is kept as is. A one-character
        // string goes through ToUpper whole, and an empty string stays empty.
        if (text == null) {
            return null;
        }

        if (text.Length > 1) {
            var first = char.ToUpper(text[0]).ToString();

            return first + text.Substring(1, text.Length - 1);
        }

        return text.ToUpper();
    }

    /// <summary>Formata o CNPJ com pontos, barra e traço</summary>
    /// <param name="cnpj">CNPJ</param>
    public static string FormatCnpj(string cnpj) {
        // Removes a fixed set of strings and validates the result. When the check fails, the
        // original input is returned untouched, keeping whatever punctuation it had.
        var digits = cnpj;

        digits = digits.Trim();
        digits = digits.Replace(bhv(-2044717307), string.Empty);
        digits = digits.Replace(bhv(-2044717681), string.Empty);
        digits = digits.Replace(bhv(-2044644496), string.Empty);
        digits = digits.Replace(bhv(-2044603339), string.Empty);
        digits = digits.Replace(bhv(-2044560398), string.Empty);
        digits = digits.Replace(bhv(-2044603331), string.Empty);
        digits = digits.Replace(bhv(-2044632416), string.Empty);
        digits = digits.Replace(bhv(-2044717943), string.Empty);
        digits = digits.Replace(bhv(-2044715084), string.Empty);

        if (!IsValidCnpj(digits)) {
            return cnpj;
        }

        // Each index counts the characters already inserted, so with one-character inserts the
        // breaks fall after the 2nd, 5th, 8th and 12th of the 14 digits.
        digits = digits.Insert(2, bhv(-2044644496));
        digits = digits.Insert(6, bhv(-2044644496));
        digits = digits.Insert(10, bhv(-2044603331));
        digits = digits.Insert(15, bhv(-2044717681));

        return digits;
    }

    /// <summary>Formata o CPF com pontos e traço</summary>
    /// <param name="cpf">CPF</param>
    public static string FormatCpf(string cpf) {
        // Same cleanup as FormatCnpj. Input that fails IsValidCpf is returned exactly as received.
        var digits = cpf;

        digits = digits.Trim();
        digits = digits.Replace(bhv(-2044717307), string.Empty);
        digits = digits.Replace(bhv(-2044717681), string.Empty);
        digits = digits.Replace(bhv(-2044644496), string.Empty);
        digits = digits.Replace(bhv(-2044603339), string.Empty);
        digits = digits.Replace(bhv(-2044560398), string.Empty);
        digits = digits.Replace(bhv(-2044603331), string.Empty);
        digits = digits.Replace(bhv(-2044632416), string.Empty);
        digits = digits.Replace(bhv(-2044717943), string.Empty);
        digits = digits.Replace(bhv(-2044715084), string.Empty);

        if (!IsValidCpf(digits)) {
            return cpf;
        }

        // With one-character inserts, these indexes place the breaks after the 3rd, 6th and 9th
        // digits.
        digits = digits.Insert(3, bhv(-2044644496));
        digits = digits.Insert(7, bhv(-2044644496));
        digits = digits.Insert(11, bhv(-2044717681));

        return digits;
    }

    public static string FormatPhone(string phone) {
        // After trimming and removing one fixed string, two lengths are handled. Nine characters
        // lose the character at index 4, and eight characters get the bhv(-2044717681) string
        // inserted at index 4, so a nine-character input goes through both steps. Other lengths
        // are returned after cleanup, and null throws.
        phone = phone.Trim();
        phone = phone.Replace(bhv(-2044717307), string.Empty);

        if (phone.Length == 9) {
            phone = phone.Remove(4, 1);
        }

        if (phone.Length == 8) {
            phone = phone.Insert(4, bhv(-2044717681));
        }

        return phone;
    }

    /// <summary>
    /// HighlightNumericInputs hooks this to TextChanged, so the first edit clears the red
    /// highlight.
    /// </summary>
    public static void ResetNumericForeColor(object sender, EventArgs e) => (sender as NumericUpDown).ForeColor = Color.Black;

    public static void ResetEmptyNumeric(object sender, EventArgs e) {
        try {
            var numeric = sender as NumericUpDown;

            // Runs on Leave. An emptied box gets 0 when the minimum allows it, and the minimum
            // otherwise; minimum 5 gives 5. A Value outside Maximum throws, and the catch ignores
            // it.
            if (string.IsNullOrEmpty(numeric.Text)) {
                if (numeric.Minimum <= decimal.Zero) {
                    numeric.Value = decimal.Zero;
                } else {
                    numeric.Value = numeric.Minimum;
                }

                // The text is rewritten with invariant formatting, so the box no longer shows as
                // empty.
                numeric.Text = numeric.Value.ToString(CultureInfo.InvariantCulture);
            }
        } catch {
        }
    }

    public static string FormatLastSeparator(string text, int count) {
        // Removes the first occurrence of one fixed string. When more than one item was joined,
        // the last remaining occurrence is then replaced by another fixed string and every '&'
        // becomes ','. With count 1 or less, only the first removal happens.
        text = ReplaceFirst(text, bhv(-2044604214), string.Empty);

        if (count > 1) {
            try {
                var position = text.LastIndexOf(bhv(-2044604214), StringComparison.CurrentCulture);

                if (position >= 0) {
                    text = text.Remove(position, 1);
                }

                text = text.Insert(position, bhv(-2044507674));
                text = text.Replace('&', ',');
            } catch {
            }
        }

        return text;
    }

    /// <summary>
    /// values and groups are '&amp;'-separated lists paired by position: the nth value belongs to
    /// the nth group. Groups keep the order of first appearance, so values a&amp;b&amp;c with
    /// groups X&amp;Y&amp;X give a section for X holding a and c, then one for Y holding b.
    /// </summary>
    public static string BuildGroupedQuery(string values, string groups) {
        var result = string.Empty;

        int groupIndex, itemIndex, index;
        string items;
        int count;

        var valueList = new List<string>();
        var groupList = new List<string>();
        var distinctGroups = new List<string>();

        try {
            // RemoveEmptyEntries drops empty items from each list on its own, which shifts the
            // pairing when only one of the lists has an empty entry.
            valueList.AddRange(values.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries));
            groupList.AddRange(groups.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries));

            for (index = 0; index < groupList.Count; index++) {
                if (distinctGroups.IndexOf(groupList[index]) == -1) {
                    distinctGroups.Add(groupList[index]);
                }
            }

            for (groupIndex = 0; groupIndex < distinctGroups.Count; groupIndex++) {
                if (string.IsNullOrEmpty(result)) {
                    result = bhv(-2044577987) + distinctGroups[groupIndex] + bhv(-2044632147);
                } else {
                    result = result + bhv(-2044577987) + distinctGroups[groupIndex] + bhv(-2044632147);
                }

                count = 0;
                items = string.Empty;

                for (itemIndex = 0; itemIndex < groupList.Count; itemIndex++) {
                    if (!string.IsNullOrEmpty(groupList[itemIndex]) && groupList[itemIndex] == distinctGroups[groupIndex]) {
                        // A groups list longer than values makes valueList[itemIndex] throw; the
                        // catch then returns whatever result was built up to that point.
                        items = items + bhv(-2044577987) + valueList[itemIndex];
                        count++;
                    }
                }

                // Each group's items, each prefixed by the same fixed string, go through
                // FormatLastSeparator with their count before the group's closing string is
                // appended.
                items = FormatLastSeparator(items, count);

                result += items;

                result += bhv(-2044632670);
            }

            // The same separator pass is then applied across the groups.
            result = FormatLastSeparator(result, distinctGroups.Count);
        } catch {
        }

        return result;
    }

    /// <summary>Retorna a versão instalada lida do registro</summary>
    public static string GetRegistryVersion() {
        try {
            // Reads the 32-bit registry view of HKLM, so the same key is used by 32-bit and 64-bit
            // processes. The value is cast to int, so a value stored as anything other than a
            // DWORD throws into the catch.
            using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(bhv(-2044507663))) {
                if (key != null && key.GetValue(bhv(-2044507717)) != null) {
                    return bhv(-2044507831) + GetFrameworkVersionName((int)key.GetValue(bhv(-2044507717)));
                }

                // A missing key or value and a read failure return different fixed strings, so a
                // caller can tell them apart.
                return bhv(-2044507838);
            }
        } catch {
            return bhv(-2044507802);
        }
    }

    /// <summary>Recebe a hora e data do servidor</summary>
    /// <param name="ntpServer">Servidor de hora</param>
    public static DateTime GetNetworkTime(string ntpServer) {
        // Sends a 48-byte request over UDP port 123, the NTP port, and reads the transmit
        // timestamp from the reply. The first byte, 27, is the only header value set; the rest of
        // the request is zero.
        var data = new byte[48];

        data[0] = 27;

        // Uses the first DNS address. The socket is IPv4, so Connect fails when that first address
        // is IPv6. Send and receive time out after 4 s, and every error propagates to the caller.
        var endPoint = new IPEndPoint(Dns.GetHostEntry(ntpServer).AddressList[0], 123);
        using var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { SendTimeout = 4000, ReceiveTimeout = 4000 };

        socket.Connect(endPoint);
        socket.Send(data);
        _ = socket.Receive(data);
        socket.Close();

        // Bytes 40-43 hold big-endian whole seconds since 1900, and bytes 44-47 hold the fraction
        // in units of 2^-32 s. A fraction of 0x80000000 adds 2147483648 * 1000 / 4294967296 = 500
        // ms.
        var integerPart = (ulong)data[40] << 24 | (ulong)data[41] << 16 | (ulong)data[42] << 8 | data[43];
        var fractionPart = (ulong)data[44] << 24 | (ulong)data[45] << 16 | (ulong)data[46] << 8 | data[47];
        var milliseconds = integerPart * 1000 + fractionPart * 1000 / 0x100000000L;

        // The result is a UTC instant in a DateTime whose Kind is Unspecified; no time-zone
        // conversion is applied.
        return new DateTime(1900, 1, 1).AddMilliseconds((long)milliseconds);
    }

    /// <summary>
    /// Returns the response status as its enum name, such as OK or NotFound, or an exception
    /// message, so callers must compare text. .Result blocks the calling thread, and failures
    /// arrive wrapped in AggregateException, whose message is the text returned.
    /// </summary>
    public static string PostData(string url, string content) {
        string result;

        try {
            using var client = new HttpClient(new HttpClientHandler { ClientCertificateOptions = ClientCertificateOption.Manual });
            var uri = new Uri(url);
            var body = new StringContent(content, Encoding.UTF8, bhv(-2044507901));
            result = client.PostAsync(uri, body).Result.StatusCode.ToString();
        } catch (Exception ex) {
            result = ex.Message;
        }

        return result;
    }

    /// <summary>
    /// First asks the Windows principal about the built-in Administrators role. If that says no,
    /// any user claim whose value contains the well-known Administrators group SID S-1-5-32-544
    /// also counts. Errors return false.
    /// </summary>
    public static bool IsRunningAsAdmin() {
        var isAdmin = false;

        try {
            var identity = WindowsIdentity.GetCurrent();

            if (identity != null) {
                var principal = new WindowsPrincipal(identity);
                isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);

                if (!isAdmin) {
                    var claims = new List<Claim>(principal.UserClaims);

                    if (claims.Find(claim => claim.Value.Contains("S-1-5-32-544")) != null) {
                        isAdmin = true;
                    }
                }
            }
        } catch {
            isAdmin = false;
        }

        return isAdmin;
    }

    public static bool IsValidDate(string date) {
        try {
            // DateTime.Parse uses the current culture, so the same text can pass on one machine
            // and fail on another. null returns false.
            DateTime.Parse(date);
            return true;
        } catch {
            return false;
        }
    }

    /// <summary>
    /// Walks WMI from each object of the first query through two association queries down to
    /// logical disks, then takes the first object of a fourth query for each logical disk. A match
    /// needs that object's property to equal the drive, ignoring case, and a disk property to
    /// contain one of two fixed strings.
    /// </summary>
    public static bool IsUsbDriveMatch(string drive) {
        var found = false;

        try {
            if (string.IsNullOrEmpty(drive)) {
                return false;
            }

            // The trailing backslash is trimmed, so a root such as E:\ is compared as E:.
            drive = drive.TrimEnd('\\');

            foreach (var disk in new ManagementObjectSearcher(bhv(-2044507845)).Get().Cast<ManagementObject>()) {
                foreach (var partition in new ManagementObjectSearcher(string.Format(bhv(-2044496129), disk[bhv(-2044695606)])).Get().Cast<ManagementObject>()) {
                    if (partition != null) {
                        foreach (var logicalDisk in new ManagementObjectSearcher(string.Format(bhv(-2044496279), partition[bhv(-2044695606)])).Get().Cast<ManagementObject>()) {
                            if (logicalDisk != null) {
                                var enumerator = new ManagementObjectSearcher(string.Format(bhv(-2044495934), logicalDisk[bhv(-2044496000)])).Get().GetEnumerator();
                                enumerator.MoveNext();
                                var volume = (ManagementObject)enumerator.Current;

                                if (drive.Equals(volume[bhv(-2044695606)].ToString(), StringComparison.InvariantCultureIgnoreCase)) {
                                    if (disk[bhv(-2044495971)].ToString().IndexOf(bhv(-2044495955), StringComparison.InvariantCultureIgnoreCase) >= 0 || disk[bhv(-2044495942)].ToString().IndexOf(bhv(-2044496050), StringComparison.InvariantCultureIgnoreCase) >= 0) {
                                        found = true;
                                        // break leaves only the innermost loop. The outer loops
                                        // keep running, but found stays true once it is set.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return found;
        } catch {
            return false;
        }
    }

    public static string ReencodeUtf8ToLatin(string text) {
        // Converts the UTF-8 bytes into one named encoding and decodes them with a second named
        // encoding. Any failure returns the input unchanged.
        try {
            var utf8Bytes = Encoding.UTF8.GetBytes(text);
            var converted = Encoding.Convert(Encoding.UTF8, Encoding.GetEncoding(bhv(-2044496040)), utf8Bytes);
            return Encoding.GetEncoding(bhv(-2044496021)).GetString(converted);
        } catch {
            return text;
        }
    }

    /// <summary>
    /// Returns the root of the application base directory.
    /// </summary>
    public static string GetDriveRoot() => Path.GetPathRoot(AppContext.BaseDirectory);

    /// <summary>
    /// Reads line by line, so every line ending becomes Environment.NewLine, and a newline follows
    /// the last line even if the file had none. StreamReader detects the encoding from a BOM and
    /// uses UTF-8 otherwise.
    /// </summary>
    public static string ReadFileText(string path) {
        var builder = new StringBuilder();

        using (var reader = new StreamReader(path)) {
            string line;

            while ((line = reader.ReadLine()) != null) {
                builder.AppendLine(line);
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Streams the file through MD5 to get a 16-byte hash. BitConverter writes two hex digits per
    /// byte separated by hyphens, and the bhv(-2044717681) string is then removed and the result
    /// uppercased.
    /// </summary>
    public static string ComputeFileMd5(string path) {
        using (var md5 = MD5.Create()) {
            using (var stream = File.OpenRead(path)) {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace(bhv(-2044717681), string.Empty).ToUpperInvariant();
            }
        }
    }

    /// <summary>
    /// Maps 0 through 10 to fixed texts, and any other value, negatives included, returns an empty
    /// string. The checks are separate ifs, but at most one of them can match.
    /// </summary>
    public static string GetStatusText(int status) {
        var text = string.Empty;

        if (status == 0) {
            text = bhv(-2044496004);
        }

        if (status == 1) {
            text = bhv(-2044496119);
        }

        if (status == 2) {
            text = bhv(-2044496128);
        }

        if (status == 3) {
            text = bhv(-2044496099);
        }

        if (status == 4) {
            text = bhv(-2044496106);
        }

        if (status == 5) {
            text = bhv(-2044496091);
        }

        if (status == 6) {
            text = bhv(-2044496079);
        }

        if (status == 7) {
            text = bhv(-2044496694);
        }

        if (status == 8) {
            text = bhv(-2044496697);
        }

        if (status == 9) {
            text = bhv(-2044496688);
        }

        if (status == 10) {
            text = bhv(-2044496659);
        }

        return text;
    }

    /// <summary>Carrega o proxy configurado para o usuário no registro</summary>
    public static void LoadProxySettings() {
        // The fallback host and port are cleared first. A missing key, a flag that doesn't match
        // or an error therefore leaves them empty, and the network helpers skip the fallback
        // proxy.
        FallbackProxyHost(string.Empty);
        FallbackProxyPort(string.Empty);

        try {
            using var key = Registry.CurrentUser.OpenSubKey(bhv(-2044496665), false);

            if (key != null && key.GetValue(bhv(-2044496711)) != null) {
                var server = key.GetValue(bhv(-2044496711)).ToString();
                var separator = server.IndexOf(':');

                // The server value is used only when a second value equals a fixed string. It is
                // split at the first ':', so host:8080 gives host and 8080.
                if (key.GetValue(bhv(-2044496821)) != null && key.GetValue(bhv(-2044496821)).ToString() == bhv(-2044715509)) {
                    var portStart = separator + 1;
                    FallbackProxyPort(server.Substring(portStart, server.Length - portStart));
                    FallbackProxyHost(server.Substring(0, separator));
                }
            }
        } catch {
        }
    }

    public static int GetAgeInYears(string date, string format) {
        int age;

        try {
            // Parses the date with the exact format and a fixed culture, subtracts the years, and
            // removes one when this year's birthday is still ahead. For a birth 24 calendar years
            // ago whose birthday is tomorrow, AddYears(24) lands after today, so the result is 23.
            // A parse failure returns -1.
            var birthDate = DateTime.ParseExact(date, format, new CultureInfo(bhv(-2044718938)));
            age = DateTime.Now.Year - birthDate.Year;

            if (birthDate.AddYears(age) > DateTime.Today) {
                age--;
            }
        } catch (Exception) {
            age = -1;
        }

        return age;
    }

    public static void HideStatusLabel(ToolStripStatusLabel label) {
        // Counterpart of SetStatusLabel; DoEvents lets the form repaint without the label before
        // work continues.
        label.Visible = false;
        Application.DoEvents();
    }

    /// <summary>
    /// GetProcessesByName takes the name without its extension. Unlike IsProcessRunning, errors
    /// here propagate to the caller.
    /// </summary>
    public static bool IsPrimaryProcessRunning() => Process.GetProcessesByName(bhv(-2044496803)).Length != 0;

    public static bool IsSecondaryProcessRunning() => Process.GetProcessesByName(bhv(-2044496790)).Length != 0;

    /// <summary>
    /// Both '*'-separated lists are sorted and compared item by item, so order is ignored but
    /// duplicates count: b*a matches a*b, while a*a*b does not match a*b*b. A null argument returns
    /// false.
    /// </summary>
    public static bool MatchesUnorderedList(string first, string second) {
        int index;

        var firstItems = new List<string>();
        var secondItems = new List<string>();
        var equal = true;

        try {
            firstItems.AddRange(first.Split('*'));
            secondItems.AddRange(second.Split('*'));

            if (firstItems.Count != secondItems.Count) {
                return false;
            }

            firstItems.Sort();
            secondItems.Sort();

            for (index = 0; index <= secondItems.Count - 1; index++) {
                if (firstItems[index] != secondItems[index]) {
                    return false;
                }
            }
        } catch {
            equal = false;
        }

        return equal;
    }

    /// <summary>
    /// Returns the zero-based position of value in the '*'-separated list. When value is absent,
    /// the loop stops at the last index and returns Count - 1, the same as a match on the last
    /// item. A null list returns 0.
    /// </summary>
    public static int FindIndexInList(string value, string list) {
        var items = new List<string>();
        var index = 0;

        try {
            items.AddRange(list.Split('*'));

            while (value != items[index] && index < items.Count - 1) {
                index++;
            }

            return index;
        } catch {
            return 0;
        }
    }

    /// <summary>
    /// Returns the first property value of the first object from a fixed WMI query, cast to string.
    /// No result gives null, and a failed query or a non-string value returns the fixed fallback
    /// string.
    /// </summary>
    public static string GetHardwareId() {
        try {
            return (string)new ManagementObjectSearcher(bhv(-2044496770)).Get().Cast<ManagementObject>().Select(item => item.Properties.Cast<PropertyData>().FirstOrDefault()?.Value).FirstOrDefault();
        } catch (Exception) {
            return bhv(-2044684410);
        }
    }

    /// <summary>
    /// Checking stores the parent's height in its Tag and shrinks the parent to the check box
    /// height plus 2. Unchecking restores the saved height, so Tag must already hold a number
    /// before the first uncheck.
    /// </summary>
    public static void CollapseCheckBoxPanel(object sender) {
        var checkBox = sender as CheckBox;

        if (checkBox.Checked) {
            checkBox.Parent.Tag = checkBox.Parent.Height.ToString();
        }

        checkBox.Parent.Height = checkBox.Checked ? checkBox.Height + 2 : int.Parse(checkBox.Parent.Tag.ToString());
    }

    /// <summary>
    /// Handles two marker pairs in a DevExpress rich edit document. For each pair found, the text
    /// from 3 positions after the opening marker's start up to the closing marker is selected and
    /// numbering is toggled on it. All four markers are then removed from the whole document,
    /// whether or not the toggles ran.
    /// </summary>
    public static void ToggleNumberingBetweenMarkers(DevExpress.XtraRichEdit.RichEditControl editor) {
        var document = editor.Document;

        try {
            var firstStart = document.StartSearch(bhv(-2044645339));
            var firstEnd = document.StartSearch(bhv(-2044644898));

            // Each search takes only its first match, so only the first pair of each kind is
            // numbered, while ReplaceAll below removes every copy of the markers.
            if (firstStart.FindNext() && firstEnd.FindNext()) {
                var firstRange = document.CreateRange(firstStart.CurrentResult.Start.ToInt() + 3, firstEnd.CurrentResult.Start.ToInt() - firstStart.CurrentResult.Start.ToInt() - 3);
                document.Selection = firstRange;
                editor.CreateCommand(DevExpress.XtraRichEdit.Commands.RichEditCommandId.ToggleNumberingListItem).Execute();
            }

            var secondStart = document.StartSearch(bhv(-2044496850));
            var secondEnd = document.StartSearch(bhv(-2044496839));

            if (secondStart.FindNext() && secondEnd.FindNext()) {
                var secondRange = document.CreateRange(secondStart.CurrentResult.Start.ToInt() + 3, secondEnd.CurrentResult.Start.ToInt() - secondStart.CurrentResult.Start.ToInt() - 3);
                document.Selection = secondRange;
                editor.CreateCommand(DevExpress.XtraRichEdit.Commands.RichEditCommandId.ToggleNumberingListItem).Execute();
            }
        } catch {
        }

        document.ReplaceAll(bhv(-2044645339), string.Empty, DevExpress.XtraRichEdit.API.Native.SearchOptions.None);
        document.ReplaceAll(bhv(-2044644898), string.Empty, DevExpress.XtraRichEdit.API.Native.SearchOptions.None);
        document.ReplaceAll(bhv(-2044496850), string.Empty, DevExpress.XtraRichEdit.API.Native.SearchOptions.None);
        document.ReplaceAll(bhv(-2044496839), string.Empty, DevExpress.XtraRichEdit.API.Native.SearchOptions.None);
    }

    public static string ReplaceTokens(string template, string value1, string value2, string value3, string value4, string value5, string value6, string value7) {
        // Seven fixed tokens are replaced in order, and a value that contains a later token gets
        // that token replaced too by the later step.
        return template.Replace(bhv(-2044496848), value1).Replace(bhv(-2044496437), value2).Replace(bhv(-2044496446), value3).Replace(bhv(-2044496419), value4).Replace(bhv(-2044496428), value5).Replace(bhv(-2044496401), value6).Replace(bhv(-2044496410), value7);
    }

    public static string RemoveLastWord(string text) {
        try {
            // Trims the text, cuts off the length of GetLastWord's result and trims again: alpha
            // beta gamma becomes alpha beta. A single word gives an empty string, and null is
            // caught as empty.
            return text.Trim().Substring(0, text.Trim().Length - GetLastWord(text).Length).Trim();
        } catch {
            return string.Empty;
        }
    }

    /// <summary>Verifica se o processo está aberto</summary>
    /// <param name="processName">Nome do Processo</param>
    /// <returns>
    /// <para>False Não esta aberto</para>
    /// <para>True Esta Aberto</para>
    /// </returns>
    public static bool IsProcessRunning(string processName) {
        try {
            // Any error from the process query reports the process as not running.
            return Process.GetProcessesByName(processName).Length != 0;
        } catch {
            return false;
        }
    }

    /// <summary>Busca um atributo especifico em um xml e retorna o seu valor, se não achar retorna o valor padrão</summary>
    /// <param name="document">Arquivo a ser pesquisado</param>
    /// <param name="xpath">caminho de onde o texto esta no xml</param>
    /// <param name="attribute">Nome do atributo</param>
    /// <param name="defaultValue">Valor padrão</param>
    public static string GetXmlAttributeValue(XmlDocument document, string xpath, string attribute, string defaultValue) {
        // Any missing piece along the path, and any exception such as an invalid XPath, returns
        // defaultValue. A found attribute whose value equals one fixed string returns empty
        // instead of that value. The XPath is evaluated relative to the root element.
        string value;

        try {
            if (document.DocumentElement != null) {
                var node = document.DocumentElement.SelectSingleNode(xpath);

                if (node != null) {
                    if (node.Attributes != null) {
                        if (node.Attributes[attribute] != null) {
                            value = node.Attributes[attribute].Value;

                            if (value == bhv(-2044496399)) {
                                value = string.Empty;
                            }
                        } else {
                            value = defaultValue;
                        }
                    } else {
                        value = defaultValue;
                    }
                } else {
                    value = defaultValue;
                }
            } else {
                value = defaultValue;
            }
        } catch {
            value = defaultValue;
        }

        return value;
    }

    /// <summary>Busca um texto especifico em um xml e retorna o valor do texto, se não achar retorna o valor padrão</summary>
    public static string GetXmlNodeText(XmlDocument document, string xpath, string defaultValue) {
        string value;

        try {
            // A null document or root element throws inside the try and returns defaultValue.
            // InnerText joins the text of every descendant.
            var node = document.DocumentElement.SelectSingleNode(xpath);
            value = node == null ? defaultValue : node.InnerText;
        } catch {
            value = defaultValue;
        }

        return value;
    }

    #endregion Funções de Uso Geral

    #region Funções Customizadas

    /// <summary>Se o último caractere for ponto retira o último caractere</summary>
    public static string RemoveTrailingDot(string text) {
        // Removes only one trailing '.', so a.. becomes a.; null throws.
        if (text.LastIndexOf('.') != -1 && text.LastIndexOf('.') == text.Length - 1) {
            text = text.Remove(text.Length - 1);
        }

        return text;
    }

    /// <summary>Se o último caractere for ponto e vírgula retira o último caractere</summary>
    public static string RemoveTrailingSemicolon(string text) {
        // Removes only one trailing ';'; null throws.
        if (text.LastIndexOf(';') != -1 && text.LastIndexOf(';') == text.Length - 1) {
            text = text.Remove(text.Length - 1);
        }

        return text;
    }

    /// <summary>
    /// char.IsDigit accepts any Unicode decimal digit, not only 0-9; null gives an empty string.
    /// </summary>
    public static string KeepDigitsOnly(string text) {
        if (text == null) {
            return string.Empty;
        }

        return new string(text.Where(c => char.IsDigit(c)).ToArray());
    }

    /// <summary>
    /// char.IsLetter accepts accented and non-Latin letters as well; null gives an empty string.
    /// </summary>
    public static string KeepLettersOnly(string text) {
        if (text == null) {
            return string.Empty;
        }

        return new string(text.Where(c => char.IsLetter(c)).ToArray());
    }

    /// <summary>
    /// 0070 becomes 70, and 000 becomes an empty string; null is caught and returned as null.
    /// </summary>
    public static string TrimLeadingZeros(string text) {
        var result = text;

        try {
            while (result.Length > 0 && result[0] == '0') {
                result = result.Remove(0, 1);
            }
        } catch {
            result = text;
        }

        return result;
    }

    /// <summary>
    /// Unlike ReplaceWithComparison, null or empty text returns an empty string, not null. Only the
    /// first match under the current culture is replaced, and a null newValue deletes it.
    /// </summary>
    public static string ReplaceFirst(this string text, string oldValue, string newValue) {
        if (string.IsNullOrEmpty(text)) {
            return string.Empty;
        }

        if (string.IsNullOrEmpty(oldValue)) {
            return text;
        }

        if (string.IsNullOrEmpty(newValue)) {
            newValue = string.Empty;
        }

        var position = text.IndexOf(oldValue, StringComparison.CurrentCulture);

        if (position > -1) {
            return text.Remove(position, oldValue.Length).Insert(position, newValue);
        }

        return text;
    }

    /// <summary>
    /// Deletes the file named by the configuration error. Returns false when that file does not
    /// exist or cannot be deleted.
    /// </summary>
    public static bool DeleteConfigFile(ConfigurationErrorsException exception) {
        var deleted = false;

        try {
            if (File.Exists(exception.Filename)) {
                File.Delete(exception.Filename);
                deleted = true;
            }
        } catch {
            deleted = false;
        }

        return deleted;
    }

    /// <summary>
    /// Selects from the start through at most 100 characters, so typing replaces the value shown.
    /// </summary>
    public static void SelectNumericText(object sender, EventArgs e) => (sender as NumericUpDown).Select(0, 100);

    public static string GetDecimalSeparator() {
        // Starts from a fixed string and uses the current culture's decimal separator when it can
        // be read.
        var separator = bhv(-2044603339);

        try {
            separator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        } catch {
        }

        return separator;
    }

    /// <summary>Descriptografa um valor - RijndaelManaged</summary>
    public static string DecryptString(string cipherText, string password) {
        // Reverses EncryptString. The base64 text is decoded and run through Rijndael in CBC mode
        // with the same fixed IV and a key derived from password, so both sides need the same
        // password. Bad base64 throws FormatException, and a wrong key usually fails at the
        // padding check with CryptographicException.
        if (string.IsNullOrEmpty(cipherText)) {
            return string.Empty;
        }

        // The IV is the UTF-8 bytes of a fixed string, and its length has to match the cipher's
        // block size for CreateDecryptor to accept it.
        var iv = Encoding.UTF8.GetBytes(bhv(-2044496503));
        var cipherBytes = Convert.FromBase64String(cipherText);
        // PasswordDeriveBytes without a salt turns the password into 32 bytes, a 256-bit key; the
        // same password always yields the same key.
        var key = new PasswordDeriveBytes(password, null).GetBytes(32);

        ICryptoTransform decryptor = new RijndaelManaged() { Mode = CipherMode.CBC }.CreateDecryptor(key, iv);
        var memoryStream = new MemoryStream(cipherBytes);
        var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

        // The plaintext is never longer than the ciphertext, so a buffer of ciphertext length is
        // enough. The loop reads until the stream returns 0, and total ends as the real plaintext
        // length.
        var plainBytes = new byte[cipherBytes.Length];
        var total = 0;
        int read;

        while ((read = cryptoStream.Read(plainBytes, total, plainBytes.Length - total)) > 0) {
            total += read;
        }

        memoryStream.Close();
        cryptoStream.Close();

        return Encoding.UTF8.GetString(plainBytes, 0, total);
    }

    /// <summary>Criptografa um valor - RijndaelManaged</summary>
    public static string EncryptString(string plainText, string password) {
        // Null or empty input returns an empty string, which DecryptString also maps back to an
        // empty string.
        if (string.IsNullOrEmpty(plainText)) {
            return string.Empty;
        }

        var iv = Encoding.UTF8.GetBytes(bhv(-2044496503));
        var plainBytes = Encoding.UTF8.GetBytes(plainText);
        var key = new PasswordDeriveBytes(password, null).GetBytes(32);

        ICryptoTransform encryptor = new RijndaelManaged() { Mode = CipherMode.CBC }.CreateEncryptor(key, iv);
        var memoryStream = new MemoryStream();
        var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);

        cryptoStream.Write(plainBytes, 0, plainBytes.Length);
        // FlushFinalBlock writes the padded last block; without it the ciphertext would be cut
        // short and would not decrypt.
        cryptoStream.FlushFinalBlock();

        var cipherBytes = memoryStream.ToArray();

        memoryStream.Close();
        cryptoStream.Close();

        return Convert.ToBase64String(cipherBytes);
    }

    private static string GetLastWord(string text) {
        try {
            // Splits on single spaces after trimming and returns the last element, trimmed; null
            // is caught as empty.
            var words = text.Trim().Split(' ');
            return words[words.GetLength(0) - 1].Trim();
        } catch {
            return string.Empty;
        }
    }

    /// <summary>Buscar a versão do sistema em uso</summary>
    public static string GetProductVersion(string path) {
        // With no path, reads the running assembly's file in the base directory, named after the
        // assembly plus a fixed suffix. A missing file or read error returns a fixed fallback
        // string, and ProductVersion itself is null when the file has no version resource.
        if (string.IsNullOrEmpty(path)) {
            path = AppContext.BaseDirectory + Assembly.GetExecutingAssembly().GetName().Name + bhv(-2044496482);
        }

        try {
            return FileVersionInfo.GetVersionInfo(path).ProductVersion;
        } catch {
            return bhv(-2044684410);
        }
    }

    /// <summary>Buscar a versão do sistema em uso</summary>
    public static string GetFileVersionNumbers(string path) {
        if (string.IsNullOrEmpty(path)) {
            path = AppContext.BaseDirectory + Assembly.GetExecutingAssembly().GetName().Name + bhv(-2044496482);
        }

        string version;

        try {
            // Joins major, minor and build with the separator CompareVersionStrings splits on,
            // leaving out the fourth part. When two such strings agree on the first three parts,
            // CompareVersionStrings reaches a null fourth part and returns 0.
            version = FileVersionInfo.GetVersionInfo(path).FileMajorPart + bhv(-2044644496) + FileVersionInfo.GetVersionInfo(path).FileMinorPart + bhv(-2044644496) + FileVersionInfo.GetVersionInfo(path).FileBuildPart;
        } catch {
            version = bhv(-2044684410);
        }

        return version;
    }

    public static bool IsDigitsOnly(string value) {
        // Null, empty or whitespace-only input is false. Surrounding spaces are trimmed, while
        // inner spaces fail the check.
        if (string.IsNullOrWhiteSpace(value)) {
            return false;
        }

        value = value.Trim();

        return !value.Any(c => !char.IsDigit(c));
    }

    /// <summary>
    /// float.TryParse uses the current culture and default styles, so a leading sign and thousands
    /// separators are accepted.
    /// </summary>
    public static bool IsFloatNumber(string value) => float.TryParse(value, out _);

    public static bool IsNumericWithSeparators(string value) {
        if (string.IsNullOrWhiteSpace(value)) {
            return false;
        }

        value = value.Trim();

        // Each character must be a digit or one of , . - and a lone separator fails, so 1.5 and
        // 1-2 pass while - alone and 1a fail. The position and count of separators are not
        // checked.
        return !value.Any(c => !char.IsDigit(c) && (c is not (',' or '.' or '-') || value.Length == 1));
    }

    public static string RemoveAccents(string text) {
        // Maps each listed accented letter to its base letter, one character at a time; letters
        // not in the list pass through unchanged. null returns an empty string.
        if (text == null) {
            return string.Empty;
        }

        text = text.Replace('á', 'a');
        text = text.Replace('à', 'a');
        text = text.Replace('â', 'a');
        text = text.Replace('ä', 'a');
        text = text.Replace('ã', 'a');

        text = text.Replace('é', 'e');
        text = text.Replace('ê', 'e');
        text = text.Replace('è', 'e');

        text = text.Replace('í', 'i');
        text = text.Replace('ì', 'i');
        text = text.Replace('î', 'i');
        text = text.Replace('ï', 'i');

        text = text.Replace('ö', 'o');
        text = text.Replace('ó', 'o');
        text = text.Replace('õ', 'o');
        text = text.Replace('ô', 'o');
        text = text.Replace('ò', 'o');

        text = text.Replace('ú', 'u');
        text = text.Replace('ü', 'u');

        text = text.Replace('ç', 'c');
        text = text.Replace('ñ', 'n');

        text = text.Replace('Á', 'A');
        text = text.Replace('À', 'A');
        text = text.Replace('Â', 'A');
        text = text.Replace('Ã', 'A');

        text = text.Replace('É', 'E');
        text = text.Replace('Ê', 'E');
        text = text.Replace('È', 'E');

        text = text.Replace('Í', 'I');
        text = text.Replace('Ï', 'I');
        text = text.Replace('Ì', 'I');
        text = text.Replace('Î', 'I');

        text = text.Replace('Ó', 'O');
        text = text.Replace('Õ', 'O');
        text = text.Replace('Ô', 'O');
        text = text.Replace('Ò', 'O');

        text = text.Replace('Ú', 'U');
        text = text.Replace('Ü', 'U');

        text = text.Replace('Ç', 'C');
        text = text.Replace('Ñ', 'N');

        return text;
    }

    /// <summary>Verifica se foi digitado um caracter com acento ou letra</summary>
    public static bool IsLetterKey(KeyPressEventArgs e) => !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar);

    /// <summary>Procura informações sobre o disco</summary>
    public static string GetDriveType() {
        // Compares each drive's root text with the root of the base directory and returns that
        // drive's type; no match returns an empty string.
        var driveType = string.Empty;
        var root = GetDriveRoot();

        foreach (var drive in DriveInfo.GetDrives()) {
            if (drive.RootDirectory.ToString() == root) {
                driveType = drive.DriveType.ToString();
                break;
            }
        }

        return driveType;
    }

    public static void ToggleCheckBoxPanel(CheckBox checkBox) {
        // The parent must be a Panel. Checking stores the height in Tag and collapses the panel to
        // the check box height plus 2. Unchecking restores Tag, first storing the current height
        // when Tag's text is empty.
        if (checkBox.Checked) {
            ((Panel)checkBox.Parent).Tag = ((Panel)checkBox.Parent).Height.ToString();
            ((Panel)checkBox.Parent).Height = checkBox.Height + 2;
        } else {
            if (string.IsNullOrEmpty(((Panel)checkBox.Parent).Tag.ToString())) {
                ((Panel)checkBox.Parent).Tag = ((Panel)checkBox.Parent).Height.ToString();
            }

            ((Panel)checkBox.Parent).Height = int.Parse(((Panel)checkBox.Parent).Tag.ToString());
        }
    }

    public static string ReplaceWithRegex(string text) {
        // Uses one fixed pattern and replacement. A null text or a regex error returns the text
        // unchanged.
        try {
            return Regex.Replace(text, bhv(-2044496469), bhv(-2044590647));
        } catch {
            return text;
        }
    }

    /// <summary>Converte para maiúsculo o conteúdo entre os marcadores do texto</summary>
    public static string UpperCaseMarkedSections(string text) {
        // Handles two marker pairs; for each pair found, the text between the markers is
        // uppercased and put back. The first match of each marker is the one used.
        var firstStart = text.IndexOf(bhv(-2044645334), StringComparison.CurrentCulture);
        var firstEnd = text.IndexOf(bhv(-2044644921), StringComparison.CurrentCulture);

        if (firstStart > -1 && firstEnd > -1) {
            // The length works out to end - start - 2, so the section runs from 2 characters after
            // the opening marker's start up to the closing marker: start 5 and end 12 take 5
            // characters from index 7.
            var firstSection = text.Substring(firstStart + 2, text.Length - firstStart - (text.Length - firstEnd) - 2);
            firstSection = firstSection.ToUpper();

            // After the section is removed, every occurrence of a fixed string is replaced by the
            // uppercased section.
            text = text.Remove(firstStart + 2, text.Length - firstStart - (text.Length - firstEnd) - 2);
            text = text.Replace(bhv(-2044496456), firstSection);
        }

        var secondStart = text.IndexOf(bhv(-2044496459), StringComparison.CurrentCulture);
        var secondEnd = text.IndexOf(bhv(-2044496564), StringComparison.CurrentCulture);

        if (secondStart > -1 && secondEnd > -1) {
            var secondSection = text.Substring(secondStart + 2, text.Length - secondStart - (text.Length - secondEnd) - 2);
            secondSection = secondSection.ToUpper();

            text = text.Remove(secondStart + 2, text.Length - secondStart - (text.Length - secondEnd) - 2);
            text = text.Replace(bhv(-2044496569), secondSection);
        }

        // Two more fixed replacements then run over the whole text.
        text = text.Replace(bhv(-2044617489), bhv(-2044644408));
        text = text.Replace(bhv(-2044617477), bhv(-2044617481));

        return text;
    }

    public static bool IsValidIpAddress(string address) {
        var parts = address.Split('.');

        if (parts.Length != 4) {
            return false;
        }

        foreach (var part in parts) {
            if (int.TryParse(part, out var number)) {
                if (number.ToString().Length.Equals(part.Length) && number >= 0 && number <= 255) {
                    continue;
                }
            }

            return false;
        }

        return true;
    }

    /// <summary>Verifica se é um arquivo XML válido</summary>
    public static bool IsValidXmlFile(string path) {
        if (!File.Exists(path)) {
            return false;
        }

        // XmlResolver null stops Load from fetching external DTDs or entities. Any load error,
        // malformed XML included, returns false.
        XmlDocument document = new() { XmlResolver = null, PreserveWhitespace = true };

        try {
            document.Load(path);
        } catch {
            return false;
        }

        return true;
    }

    /// <summary>Formata a posição usada no cabeçalho da área de transferência</summary>
    private static string FormatOffset(int offset) => string.Format(bhv(-2044496560), offset);

    /// <summary>Verifica se a página da Web atual existe</summary>
    /// <param name="url">Url ou Caminho a verificar</param>
    public static bool IsUrlReachable(string url, bool allowRedirect, bool showProgress, bool showErrors) {
        // Uses the same branch logic as DownloadFile. Returns true only for status 200, so with
        // allowRedirect false a 3xx answer counts as unreachable. Each request blocks on .Result.
        ProgressForm progress = new();
        var reachable = false;

        try {
            // Text that matches MatchesLoosePattern goes over HTTP. Text that fails it but passes
            // IsValidUrl is checked with File.Exists, and anything else returns false without a
            // request.
            if (MatchesLoosePattern(url)) {
                // These ServicePointManager settings are process-wide and stay in effect for later
                // connections.
                ServicePointManager.MaxServicePointIdleTime = 1000;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

                if (showProgress) {
                    progress.SetMessage(bhv(-2044496532));
                    progress.Show();
                    progress.Update();
                }

                var mode = ProxyMode();

                // Three modes: the fixed no-proxy value, the fixed proxy value, and anything else.
                // The last one uses the fallback proxy when LoadProxySettings found one, and the
                // handler defaults otherwise.
                if (mode == bhv(-2044684654)) {
                    using (HttpClient client = new(new HttpClientHandler { UseProxy = false, AllowAutoRedirect = allowRedirect })) {
                        using (var response = client.GetAsync(url).Result) {
                            reachable = response.StatusCode == HttpStatusCode.OK;
                        }
                    }
                } else if (mode == bhv(-2044716021)) {
                    // For this proxy type the address is a fixed prefix, the host, a fixed
                    // separator and the port; other types use host, separator and port alone.
                    if (ProxyType() == bhv(-2044665643)) {
                        WebProxy proxy = new(bhv(-2044496521) + ProxyHost() + bhv(-2044715084) + ProxyPort()) {
                            BypassProxyOnLocal = ProxyBypassLocal() == bhv(-2044716021)
                        };

                        // Explicit credentials need both user and password; otherwise the current
                        // Windows credentials are sent.
                        if (!string.IsNullOrEmpty(ProxyUser()) && !string.IsNullOrEmpty(ProxyPassword())) {
                            proxy.Credentials = new NetworkCredential(ProxyUser(), ProxyPassword());
                        } else {
                            proxy.UseDefaultCredentials = true;
                        }

                        using (HttpClient client = new(new HttpClientHandler { UseProxy = true, Proxy = proxy, AllowAutoRedirect = allowRedirect })) {
                            using (var response = client.GetAsync(url).Result) {
                                reachable = response.StatusCode == HttpStatusCode.OK;
                            }
                        }
                    } else {
                        WebProxy proxy = new(ProxyHost() + bhv(-2044715084) + ProxyPort()) {
                            BypassProxyOnLocal = ProxyBypassLocal() == bhv(-2044716021)
                        };

                        if (!string.IsNullOrEmpty(ProxyUser()) && !string.IsNullOrEmpty(ProxyPassword())) {
                            proxy.Credentials = new NetworkCredential(ProxyUser(), ProxyPassword());
                        } else {
                            proxy.UseDefaultCredentials = true;
                        }

                        using (HttpClient client = new(new HttpClientHandler { UseProxy = true, Proxy = proxy, AllowAutoRedirect = allowRedirect })) {
                            using (var response = client.GetAsync(url).Result) {
                                reachable = response.StatusCode == HttpStatusCode.OK;
                            }
                        }
                    }
                } else {
                    // Without a fallback proxy, the HttpClientHandler keeps its default proxy
                    // settings.
                    HttpClientHandler handler = new() { AllowAutoRedirect = allowRedirect };

                    if (!string.IsNullOrEmpty(FallbackProxyHost()) && !string.IsNullOrEmpty(FallbackProxyPort())) {
                        WebProxy proxy = new(FallbackProxyHost() + bhv(-2044715084) + FallbackProxyPort()) {
                            BypassProxyOnLocal = ProxyBypassLocal() == bhv(-2044716021)
                        };

                        handler.Credentials = CredentialCache.DefaultNetworkCredentials;
                        proxy.UseDefaultCredentials = true;

                        handler.UseProxy = true;
                        handler.Proxy = proxy;
                    }

                    using (HttpClient client = new(handler)) {
                        using (var response = client.GetAsync(url).Result) {
                            reachable = response.StatusCode == HttpStatusCode.OK;
                        }
                    }
                }

                if (showProgress) {
                    progress.Close();
                }
            } else if (IsValidUrl(url)) {
                if (showProgress) {
                    progress.SetMessage(bhv(-2044496532));
                    progress.Show();
                    progress.Update();
                }

                try {
                    reachable = File.Exists(url);
                } catch {
                    reachable = false;
                }

                if (showProgress) {
                    progress.Close();
                }
            }
        } catch (Exception ex) {
            // Any exception gives false, including timeouts that .Result wraps in
            // AggregateException. The message box appears only when showErrors is set.
            reachable = false;

            if (showProgress) {
                progress.Close();
            }

            if (showErrors) {
                MessageBox.Show(bhv(-2044496633) + Environment.NewLine + ex.Message, AppInfo.ProductName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        return reachable;
    }

    /// <summary>Remove o atributo 'ReadOnly' de um arquivo, se disponível</summary>
    /// <param name="path">Caminho do arquivo</param>
    public static void ClearReadOnlyAttribute(string path) {
        // Clears only the ReadOnly bit and keeps every other attribute. A missing file, a file
        // without the bit and any error all return without a change.
        try {
            if (!File.Exists(path)) {
                return;
            }

            var attributes = File.GetAttributes(path);

            if ((attributes & FileAttributes.ReadOnly) != FileAttributes.ReadOnly) {
                return;
            }

            // remove 'ReadOnly'
            attributes &= ~FileAttributes.ReadOnly;

            // escrever atributos para arquivo
            File.SetAttributes(path, attributes);
        } catch {
        }
    }

    /// <summary>Baixa manualmente uma atualização online</summary>
    /// <param name="url">Endereço ou caminho de origem</param>
    /// <param name="destination">Arquivo de destino</param>
    public static bool DownloadFile(string url, string destination, bool allowRedirect, bool showErrors, bool showProgress, int timeoutSeconds) {
        // Deletes any existing destination first, so File.Exists afterwards proves the new copy
        // was written. On any failure, url is tried as a local file path and copied instead.
        var downloaded = false;
        ProgressForm progress = new();

        try {
            if (File.Exists(destination)) {
                // ReadOnly is cleared first because File.Delete refuses read-only files.
                ClearReadOnlyAttribute(destination);
                File.Delete(destination);
            }
        } catch {
        }

        if (showProgress) {
            progress.SetMessage(bhv(-2044496588));
            progress.Show();
            progress.Update();
        }

        try {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

            var mode = ProxyMode();

            if (mode == bhv(-2044684654)) {
                using (var client = new HttpClient(new HttpClientHandler { UseProxy = false, AllowAutoRedirect = allowRedirect })) {
                    // Only timeouts above 100 seconds are applied; HttpClient's own default is 100
                    // seconds, so smaller values leave it unchanged.
                    if (timeoutSeconds > 100) {
                        client.Timeout = TimeSpan.FromSeconds(timeoutSeconds);
                    }

                    using (var response = client.GetAsync(url).Result) {
                        using (var stream = response.Content.ReadAsStreamAsync().Result) {
                            // The status is checked after the body stream is opened; a non-success
                            // status throws into the catch.
                            response.EnsureSuccessStatusCode();

                            // A null destination skips the write, and File.Exists(null) then
                            // reports false.
                            if (destination != null) {
                                using (var file = File.Open(destination, FileMode.Create)) {
                                    stream.CopyTo(file);
                                }
                            }

                            downloaded = File.Exists(destination);
                        }
                    }
                }
            } else if (mode == bhv(-2044716021)) {
                if (ProxyType() == bhv(-2044665643)) {
                    WebProxy proxy = new(bhv(-2044496521) + ProxyHost() + bhv(-2044715084) + ProxyPort()) {
                        BypassProxyOnLocal = ProxyBypassLocal() == bhv(-2044716021)
                    };

                    if (!string.IsNullOrEmpty(ProxyUser()) && !string.IsNullOrEmpty(ProxyPassword())) {
                        proxy.Credentials = new NetworkCredential(ProxyUser(), ProxyPassword());
                    } else {
                        proxy.UseDefaultCredentials = true;
                    }

                    using (var client = new HttpClient(new HttpClientHandler { UseProxy = true, Proxy = proxy, AllowAutoRedirect = allowRedirect })) {
                        if (timeoutSeconds > 100) {
                            client.Timeout = TimeSpan.FromSeconds(timeoutSeconds);
                        }

                        using (var response = client.GetAsync(url).Result) {
                            using (var stream = response.Content.ReadAsStreamAsync().Result) {
                                response.EnsureSuccessStatusCode();

                                if (destination != null) {
                                    using (var file = File.Open(destination, FileMode.Create)) {
                                        stream.CopyTo(file);
                                    }
                                }

                                downloaded = File.Exists(destination);
                            }
                        }
                    }
                } else {
                    WebProxy proxy = new(ProxyHost() + bhv(-2044715084) + ProxyPort()) {
                        BypassProxyOnLocal = ProxyBypassLocal() == bhv(-2044716021)
                    };

                    if (!string.IsNullOrEmpty(ProxyUser()) && !string.IsNullOrEmpty(ProxyPassword())) {
                        proxy.Credentials = new NetworkCredential(ProxyUser(), ProxyPassword());
                    } else {
                        proxy.UseDefaultCredentials = true;
                    }

                    using (var client = new HttpClient(new HttpClientHandler { UseProxy = true, Proxy = proxy, AllowAutoRedirect = allowRedirect })) {
                        if (timeoutSeconds > 100) {
                            client.Timeout = TimeSpan.FromSeconds(timeoutSeconds);
                        }

                        using (var response = client.GetAsync(url).Result) {
                            using (var stream = response.Content.ReadAsStreamAsync().Result) {
                                response.EnsureSuccessStatusCode();

                                if (destination != null) {
                                    using (var file = File.Open(destination, FileMode.Create)) {
                                        stream.CopyTo(file);
                                    }
                                }

                                downloaded = File.Exists(destination);
                            }
                        }
                    }
                }
            } else {
                HttpClientHandler handler = new() { AllowAutoRedirect = allowRedirect };

                if (!string.IsNullOrEmpty(FallbackProxyHost()) && !string.IsNullOrEmpty(FallbackProxyPort())) {
                    WebProxy proxy = new(FallbackProxyHost() + bhv(-2044715084) + FallbackProxyPort()) {
                        BypassProxyOnLocal = ProxyBypassLocal() == bhv(-2044716021)
                    };
                    handler.Credentials = CredentialCache.DefaultNetworkCredentials;
                    proxy.UseDefaultCredentials = true;

                    handler.UseProxy = true;
                    handler.Proxy = proxy;
                }

                using (var client = new HttpClient(handler)) {
                    if (timeoutSeconds > 100) {
                        client.Timeout = TimeSpan.FromSeconds(timeoutSeconds);
                    }

                    using (var response = client.GetAsync(url).Result) {
                        using (var stream = response.Content.ReadAsStreamAsync().Result) {
                            response.EnsureSuccessStatusCode();

                            if (destination != null) {
                                using (var file = File.Open(destination, FileMode.Create)) {
                                    stream.CopyTo(file);
                                }
                            }

                            downloaded = File.Exists(destination);
                        }
                    }
                }
            }
        } catch (Exception ex) {
            // The error dialog appears only when showErrors is set and url does not pass
            // IsValidUrl.
            if (!IsValidUrl(url) && showErrors) {
                MessageBox.Show(bhv(-2044497185) + Environment.NewLine + ex.Message);
            }

            try {
                // For an HTTP url, File.Exists is false, so nothing is copied, and downloaded ends
                // false because the destination was deleted earlier.
                if (File.Exists(url)) {
                    File.Copy(url, destination, true);
                }

                downloaded = File.Exists(destination);
            } catch (Exception copyEx) {
                downloaded = false;

                if (showErrors) {
                    MessageBox.Show(bhv(-2044497185) + Environment.NewLine + copyEx.Message);
                }
            }
        }

        // The progress form is closed on both the success and the failure path.
        if (showProgress) {
            progress.Close();
        }

        return downloaded;
    }

    public static DateTime GetLocalDate() {
        try {
            // Reads the local time through the Windows GetLocalTime call and keeps only the date
            // part; any failure gives DateTime.MinValue.
            SystemTime time = default;
            GetLocalTime(ref time);
            return new DateTime(time.Year, time.Month, time.Day);
        } catch {
            return DateTime.MinValue;
        }
    }

    /// <summary>Converte o número de release do .NET Framework lido do registro no nome da versão</summary>
    /// <param name="release">Número de release</param>
    internal static string GetFrameworkVersionName(int release) {
        // Thresholds are checked from the highest down, and the first one that release reaches
        // wins. For example, 400000 passes 394802 and returns that entry's string, and anything
        // below 378389 gets the last fallback string.
        if (release >= 461808) {
            return bhv(-2044497166);
        }

        if (release >= 461308) {
            return bhv(-2044497255);
        }

        if (release >= 460798) {
            return bhv(-2044497259);
        }

        if (release >= 394802) {
            return bhv(-2044497233);
        }

        if (release >= 394254) {
            return bhv(-2044497221);
        }

        if (release >= 393295) {
            return bhv(-2044497225);
        }

        if (release >= 379893) {
            return bhv(-2044497343);
        }

        if (release >= 378675) {
            return bhv(-2044497315);
        }

        if (release >= 378389) {
            return bhv(-2044497303);
        }

        return bhv(-2044497309);
    }

    /// <summary>
    /// Sequential layout with eight 16-bit fields in exactly this order, which is the layout
    /// GetLocalTime fills. Reordering or resizing a field would misplace every later value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct SystemTime {
        public short Year;
        public short Month;
        public short DayOfWeek;
        public short Day;
        public short Hour;
        public short Minute;
        public short Second;
        public short Milliseconds;
    }

    /// <summary>
    /// Imports GetLocalTime from Kernel32; the struct is passed by reference and filled in place.
    /// </summary>
    [DllImport("Kernel32.dll", EntryPoint = "GetLocalTime", SetLastError = true)]
    private static extern void GetLocalTime(ref SystemTime lpSystemTime);

    #endregion Funções Customizadas
}
