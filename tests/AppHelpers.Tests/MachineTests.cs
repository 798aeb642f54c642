/*
 * Checks process detection with a real child process, and checks the fixed machine and status
 * texts. The running check polls because the copied program takes a moment to appear. The finally
 * block kills the process and waits for it, so the later negative checks see it gone.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;
using static StringDecryptor;

[Collection("AppHelpers")]
public class MachineTests {
    [Fact]
    public void StartedProcessIsSeenRunningUntilItEnds() {
        // Um processo com o nome oculto que IsPrimaryProcessRunning procura: uma cópia do sleep do sistema
        var name = bhv(-2044496803);
        var program = Path.Combine(TestHelpers.NewFolder(), name);
        // Needs /bin/sleep; the copy's file name becomes the process name.
        File.Copy("/bin/sleep", program);
        var process = Process.Start(new ProcessStartInfo(program, "60") { UseShellExecute = false });

        try {
            // Polls up to 50 × 100 ms, five seconds in all.
            for (var wait = 0; wait < 50 && !AppHelpers.IsProcessRunning(name); wait++) {
                Thread.Sleep(100);
            }

            Assert.True(AppHelpers.IsProcessRunning(name));
            Assert.True(AppHelpers.IsPrimaryProcessRunning());
            Assert.False(AppHelpers.IsSecondaryProcessRunning());
        } finally {
            process.Kill();
            process.WaitForExit();
        }

        Assert.False(AppHelpers.IsProcessRunning(name));
        Assert.False(AppHelpers.IsPrimaryProcessRunning());
    }

    [Fact]
    public void MachineFactsAndStatusTexts() {
        Assert.Equal(Environment.MachineName, AppHelpers.GetMachineName());
        Assert.Equal(bhv(-2044496004), AppHelpers.GetStatusText(0));
        Assert.Equal(bhv(-2044496099), AppHelpers.GetStatusText(3));
        Assert.Equal(bhv(-2044496659), AppHelpers.GetStatusText(10));
        // Code 11 gives an empty string instead of a status text.
        Assert.Equal(string.Empty, AppHelpers.GetStatusText(11));
        Assert.False(AppHelpers.IsUsbDriveMatch(string.Empty));
    }
}
