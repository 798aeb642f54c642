/*
 * Runs AppHelpers' file helpers against fresh temp folders and files: listing, copying, clearing,
 * lock detection, hashing, XML checks, config deletion and the two log writers. Several steps feed
 * the next, so their order matters. The clear and copy checks depend on one file being named after
 * a hidden pattern text. The log test writes into the shared data folder and deletes its log
 * before and after.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Xunit;
using static StringDecryptor;

[Collection("AppHelpers")]
public class FileAndDataTests {
    [Fact]
    public void FoldersAreListedCopiedAndCleared() {
        var source = TestHelpers.NewFolder();
        var destination = Path.Combine(TestHelpers.NewFolder(), "destino");
        // O padrão de busca é um texto oculto: os arquivos que ele acha têm esse nome
        var matching = Path.Combine(source, bhv(-2044506622));
        File.WriteAllText(matching, "novo");
        File.WriteAllText(Path.Combine(source, "outro.txt"), "outro");
        var copied = destination + bhv(-2044717943) + bhv(-2044506622);

        // Only outro.txt is returned for *.txt; a missing folder gives an empty list, not an
        // exception.
        Assert.Equal(new[] { Path.Combine(source, "outro.txt") }, AppHelpers.ListMatchingFiles(source, "*.txt"));
        Assert.Empty(AppHelpers.ListMatchingFiles(Path.Combine(source, "nenhuma"), "*"));

        Assert.True(AppHelpers.CopyDirectoryFiles(source, destination, false));
        Assert.True(Directory.Exists(destination));
        Assert.Equal("novo", File.ReadAllText(copied));
        File.WriteAllText(copied, "antigo");
        // Without overwrite, the changed copy keeps "antigo" and the call still reports true; with
        // overwrite it is replaced.
        Assert.True(AppHelpers.CopyDirectoryFiles(source, destination, false));
        Assert.Equal("antigo", File.ReadAllText(copied));
        Assert.True(AppHelpers.CopyDirectoryFiles(source, destination, true));
        Assert.Equal("novo", File.ReadAllText(copied));

        AppHelpers.ClearDirectoryContents(source);
        Directory.CreateDirectory(Path.Combine(matching, "sub"));
        // The first clear removed the hidden-named file and kept outro.txt, so a folder can now
        // take that name, giving two entries. The second clear removes that folder along with its
        // subfolder.
        Assert.Equal(2, Directory.GetFileSystemEntries(source).Length);
        AppHelpers.ClearDirectoryContents(source);
        Assert.Equal(new[] { "outro.txt" }, Directory.GetFileSystemEntries(source).Select(Path.GetFileName));

        var log = Path.Combine(source, "log" + bhv(-2044507212) + ".txt");
        File.WriteAllText(log, "x");
        AppHelpers.DeleteMatchingFiles(source, "log", ".txt");
        Assert.False(File.Exists(log));
        Assert.True(File.Exists(Path.Combine(source, "outro.txt")));
    }

    [Fact]
    public void LockedFilesAreSeenUntilReleased() {
        var path = Path.GetTempFileName();

        using (var stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) {
            Assert.True(AppHelpers.IsFileLocked(path));
            Assert.True(AppHelpers.IsFileInUse(path));
            Assert.False(AppHelpers.WaitForFileUnlock(path, 3));
            // Entre as tentativas há uma espera: o arquivo liberado nesse meio tempo é visto
            Task.Delay(300).ContinueWith(task => stream.Dispose());
            // The stream is disposed 300 ms later, inside the three-try wait, so this call sees
            // the release; the using block's own Dispose afterwards is harmless.
            Assert.True(AppHelpers.WaitForFileUnlock(path, 3));
        }

        Assert.False(AppHelpers.IsFileLocked(path));
        Assert.False(AppHelpers.IsFileInUse(path));
        Assert.True(AppHelpers.WaitForFileUnlock(path, 3));
    }

    [Fact]
    public void FilesAreReadHashedAndChecked() {
        var path = Path.GetTempFileName();
        File.WriteAllText(path, "abc");
        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", AppHelpers.ComputeFileMd5(path).Replace("-", string.Empty));
        File.WriteAllText(path, "a\nb");
        // Each line is returned followed by Environment.NewLine, so "\n" becomes the platform
        // newline and one more is added at the end.
        Assert.Equal("a" + Environment.NewLine + "b" + Environment.NewLine, AppHelpers.ReadFileText(path));

        File.SetAttributes(path, FileAttributes.ReadOnly);
        AppHelpers.ClearReadOnlyAttribute(path);
        Assert.False(File.GetAttributes(path).HasFlag(FileAttributes.ReadOnly));

        Assert.False(AppHelpers.IsValidXmlFile(path));
        File.WriteAllText(path, "<raiz><item/></raiz>");
        Assert.True(AppHelpers.IsValidXmlFile(path));
        Assert.False(AppHelpers.IsValidXmlFile(path + ".nenhum"));

        var error = new ConfigurationErrorsException("erro", path, 1);
        // The file named by the exception is deleted; the second call returns false because the
        // file is already gone.
        Assert.True(AppHelpers.DeleteConfigFile(error));
        Assert.False(File.Exists(path));
        Assert.False(AppHelpers.DeleteConfigFile(error));

        Assert.Equal(Path.GetPathRoot(AppContext.BaseDirectory), AppHelpers.GetDriveRoot());
        Assert.NotEmpty(AppHelpers.GetDriveType());
    }

    [Fact]
    public void LogLinesLandAppendedAndBigLogsAreMovedAside() {
        var log = AppHelpers.DataFolderPath() + bhv(-2044633074);
        File.Delete(log);
        AppHelpers.WriteLogEntry("primeira");
        AppHelpers.WriteLogEntry("segunda");
        var lines = File.ReadAllLines(log);
        Assert.Equal(2, lines.Length);
        Assert.EndsWith("primeira" + bhv(-2044644496), lines[0]);
        Assert.EndsWith("segunda" + bhv(-2044644496), lines[1]);
        File.Delete(log);

        var folder = TestHelpers.NewFolder();
        var record = Path.Combine(folder, "registro.log");
        AppHelpers.AppendLogRecord("um", record);
        AppHelpers.AppendLogRecord("dois", record);
        Assert.EndsWith("dois" + bhv(-2044644496), File.ReadAllLines(record)[1]);
        // A null path is accepted without throwing.
        AppHelpers.AppendLogRecord("nada", null);

        var big = Path.Combine(folder, "grande.log");
        // 600,000 bytes is enough to make the log be moved aside.
        File.WriteAllText(big, new string('x', 600000));
        AppHelpers.AppendLogLine("última", big);
        Assert.False(File.Exists(big));
        // Exactly one file remains, and it ends with the new line, so the line is appended before
        // the big log is renamed. Appending after the move would leave a new grande.log behind.
        var moved = Directory.GetFiles(folder, "grande.log*").Single();
        Assert.EndsWith("última" + bhv(-2044644496) + Environment.NewLine, File.ReadAllText(moved));
    }

    [Fact]
    public void XmlValuesFallBackToTheirDefaults() {
        var document = new XmlDocument();
        document.LoadXml($"<raiz><item nome=\"a\" vazio=\"{bhv(-2044496399)}\">texto</item></raiz>");

        Assert.Equal("a", AppHelpers.GetXmlAttributeValue(document, "item", "nome", "padrão"));
        // An attribute holding the hidden text reads back as an empty string, not the default;
        // missing attributes, elements or documents fall back to the default.
        Assert.Equal(string.Empty, AppHelpers.GetXmlAttributeValue(document, "item", "vazio", "padrão"));
        Assert.Equal("padrão", AppHelpers.GetXmlAttributeValue(document, "item", "outro", "padrão"));
        Assert.Equal("padrão", AppHelpers.GetXmlAttributeValue(document, "nenhum", "nome", "padrão"));
        Assert.Equal("padrão", AppHelpers.GetXmlAttributeValue(new XmlDocument(), "item", "nome", "padrão"));
        Assert.Equal("texto", AppHelpers.GetXmlNodeText(document, "item", "padrão"));
        Assert.Equal("padrão", AppHelpers.GetXmlNodeText(document, "nenhum", "padrão"));
        Assert.Equal("padrão", AppHelpers.GetXmlNodeText(new XmlDocument(), "item", "padrão"));
    }

    [Fact]
    public void EmptyTextIsNeitherEncryptedNorDecrypted() {
        // Empty or null input returns an empty string without using the key.
        Assert.Equal(string.Empty, AppHelpers.EncryptString(string.Empty, "senha"));
        Assert.Equal(string.Empty, AppHelpers.DecryptString(null, "senha"));
    }
}
