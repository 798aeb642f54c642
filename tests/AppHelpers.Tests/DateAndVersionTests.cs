/*
 * Checks AppHelpers' date, network-time and version helpers against values the tests build on
 * their own. The network-time case runs a one-shot NTP responder on loopback port 123 in a
 * background task while GetNetworkTime queries it synchronously. The registry case writes a
 * release value under LocalMachine's 32-bit view, reads GetRegistryVersion after each change, then
 * deletes the key.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Win32;
using Xunit;
using static StringDecryptor;

[Collection("AppHelpers")]
public class DateAndVersionTests {
    [Fact]
    public void DatesAreFormattedCountedAndReadFromTheSystem() {
        Assert.Equal(new DateTime(2024, 3, 5).ToString(bhv(-2044556897)).Replace('-', '/'), AppHelpers.FormatDateSlashes("2024-03-05"));
        Assert.Equal(86400, AppHelpers.ToUnixSeconds(new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc)));
        Assert.Equal(-1, AppHelpers.GetAgeInYears("data", "dd/MM/yyyy"));
        Assert.Equal(DateTime.Today, AppHelpers.GetLocalDate());
    }

    [Fact]
    public async Task NetworkTimeIsReadFromTheServersAnswer() {
        byte firstRequestByte = 0;

        using (var server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 123))) {
            var answer = Task.Run(() => {
                IPEndPoint client = null;
                firstRequestByte = server.Receive(ref client)[0];
                var reply = new byte[48];
                // Bytes 40–47 hold the transmit timestamp: whole seconds since 1900, then a 32-bit
                // fraction; 0x40000000 / 2³² = 0.25 s, the 250 ms expected below.
                BitConverter.GetBytes(3900000000u).CopyTo(reply, 40);
                BitConverter.GetBytes(0x40000000u).CopyTo(reply, 44);
                // BitConverter writes the host's byte order; on a little-endian machine, reversing
                // each 4-byte field gives the big-endian order NTP uses.
                Array.Reverse(reply, 40, 4);
                Array.Reverse(reply, 44, 4);
                server.Send(reply, reply.Length, client);
            });

            var time = AppHelpers.GetNetworkTime("127.0.0.1");
            await answer;

            Assert.Equal(new DateTime(1900, 1, 1).AddSeconds(3900000000).AddMilliseconds(250), time);
            // 27 is 0x1B in the request's first byte: leap indicator 0, version 3 and client mode
            // 3.
            Assert.Equal(27, firstRequestByte);
        }
    }

    [Fact]
    public void VersionsAreComparedAndRead() {
        // "10" beats "9", so the parts are compared as numbers, not as text. The result is 1 when
        // the first is larger and 2 when the second is. It is 0 when they are equal, and also when
        // a part isn't a number.
        Assert.Equal(1, AppHelpers.CompareVersionStrings("10", "9"));
        Assert.Equal(2, AppHelpers.CompareVersionStrings("9", "10"));
        Assert.Equal(0, AppHelpers.CompareVersionStrings("7", "7"));
        Assert.Equal(0, AppHelpers.CompareVersionStrings("x", "1"));

        var assembly = typeof(AppHelpers).Assembly;
        var version = new Version(assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version);
        Assert.Equal(version.Major + bhv(-2044644496) + version.Minor + bhv(-2044644496) + version.Build, AppHelpers.GetFileVersionNumbers(assembly.Location));
        Assert.Equal(assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion, AppHelpers.GetProductVersion(assembly.Location));
        Assert.Equal(bhv(-2044684410), AppHelpers.GetProductVersion(Path.Combine(Path.GetTempPath(), "missing.dll")));
    }

    [Fact]
    public void RegistryVersionMapsTheReleaseNumber() {
        var root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);

        using (var key = root.CreateSubKey(bhv(-2044507663))) {
            // Each release number maps to its own suffix after a common prefix. 378389 and 378388
            // differ by one, so the last two steps pin a range boundary.
            key.SetValue(bhv(-2044507717), 461808);
            Assert.Equal(bhv(-2044507831) + bhv(-2044497166), AppHelpers.GetRegistryVersion());
            key.SetValue(bhv(-2044507717), 394802);
            Assert.Equal(bhv(-2044507831) + bhv(-2044497233), AppHelpers.GetRegistryVersion());
            key.SetValue(bhv(-2044507717), 378389);
            Assert.Equal(bhv(-2044507831) + bhv(-2044497303), AppHelpers.GetRegistryVersion());
            key.SetValue(bhv(-2044507717), 378388);
            Assert.Equal(bhv(-2044507831) + bhv(-2044497309), AppHelpers.GetRegistryVersion());
            key.DeleteValue(bhv(-2044507717));
            Assert.Equal(bhv(-2044507838), AppHelpers.GetRegistryVersion());
        }

        root.DeleteSubKeyTree(bhv(-2044507663));
    }
}
