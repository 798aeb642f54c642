/*
 * Tests the proxy settings and the web helpers against local servers: an HttpListener for direct
 * downloads, and a small TCP proxy that records each request line. ProxyMode, ProxyType,
 * ProxyHost, ProxyPort and the fallback host and port are static settings, set by one call and
 * read by every later request, so each step depends on those before it. Counting the recorded
 * requests shows whether a call went through the proxy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static StringDecryptor;

[Collection("AppHelpers")]
public class SettingsAndWebTests {
    [Fact]
    public void UserProxyIsSplitAtTheColonOnlyWhenEnabled() {
        using (var key = Registry.CurrentUser.CreateSubKey(bhv(-2044496665))) {
            key.SetValue(bhv(-2044496711), "proxy.local:3128");
            key.SetValue(bhv(-2044496821), bhv(-2044715509));
            AppHelpers.LoadProxySettings();
            Assert.Equal("proxy.local", AppHelpers.FallbackProxyHost());
            // With the enabling value set, the stored "host:port" text is split at the colon into
            // the fallback host and port.
            Assert.Equal("3128", AppHelpers.FallbackProxyPort());

            key.SetValue(bhv(-2044496821), "0");
            AppHelpers.LoadProxySettings();
            // When disabled, both come back empty even though the server value is still stored.
            Assert.Equal(string.Empty, AppHelpers.FallbackProxyHost());
            Assert.Equal(string.Empty, AppHelpers.FallbackProxyPort());
        }

        Registry.CurrentUser.DeleteSubKeyTree(bhv(-2044496665));
    }

    [Fact]
    public void DownloadBringsTheServedBytesAndCopiesLocalFiles() {
        var body = Encoding.UTF8.GetBytes("conteúdo servido");
        var listener = new HttpListener();
        var url = $"http://127.0.0.1:{TestHelpers.FreePort()}/";
        listener.Prefixes.Add(url);
        listener.Start();

        Task.Run(() => {
            while (listener.IsListening) {
                var context = listener.GetContext();
                // A path ending in "missing" gets 404 but still receives the body, so callers have
                // to judge by status, not content.
                context.Response.StatusCode = context.Request.RawUrl.EndsWith("missing") ? 404 : 200;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        });

        try {
            // O endereço web precisa casar com o padrão oculto que IsUrlReachable usa
            url += bhv(-2044507933);
            // In this mode the request goes straight to the loopback listener.
            AppHelpers.ProxyMode(bhv(-2044684654));
            var destination = Path.GetTempFileName();

            Assert.True(AppHelpers.DownloadFile(url, destination, true, false, true, 0));
            Assert.Equal(body, File.ReadAllBytes(destination));
            Assert.True(AppHelpers.IsUrlReachable(url, true, true, false));
            Assert.False(AppHelpers.IsUrlReachable(url + "missing", true, false, false));
            // A 404 makes both the reachability check and the download return false.
            Assert.False(AppHelpers.DownloadFile(url + "missing", Path.GetTempFileName(), true, false, false, 0));

            var copy = Path.GetTempFileName();
            // A local path given as the source is copied instead of fetched.
            Assert.True(AppHelpers.DownloadFile(destination, copy, true, false, false, 0));
            Assert.Equal(body, File.ReadAllBytes(copy));
        } finally {
            listener.Stop();
        }
    }

    /// <summary>Proxy mínimo em 127.0.0.1: guarda a linha de cada pedido e responde "ok"</summary>
    private static TcpListener StartProxy(List<string> requests) {
        // Port 0 lets the system pick a free port.
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();

        Task.Run(() => {
            while (true) {
                using (var client = server.AcceptTcpClient()) {
                    var stream = client.GetStream();
                    var reader = new StreamReader(stream);

                    // The lock guards the list that the test thread reads while this task writes
                    // to it.
                    lock (requests) {
                        requests.Add(reader.ReadLine());
                    }

                    // Reads the headers up to the blank line before replying, then closes the
                    // connection.
                    while (!string.IsNullOrEmpty(reader.ReadLine())) {
                    }

                    var answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                    stream.Write(answer, 0, answer.Length);
                }
            }
        });

        return server;
    }

    [Fact]
    public void ProxyModeChoosesHowTheRequestGoesOut() {
        var requests = new List<string>();
        var proxy = StartProxy(requests);

        try {
            // Endereço que não é local nem existe: só chega por um proxy
            var url = "http://apphelpers.test/" + bhv(-2044507933);
            // O endereço do proxy é ProxyHost + separador oculto + ProxyPort: o host já traz a porta e termina em '/',
            // e o que o separador e a porta acrescentam fica no caminho, que o proxy não usa
            var proxyAddress = $"127.0.0.1:{((IPEndPoint)proxy.LocalEndpoint).Port}/";

            AppHelpers.ProxyMode(bhv(-2044684654));
            // O pedido falha com a janela de andamento aberta, e ela é fechada mesmo assim
            Assert.False(AppHelpers.IsUrlReachable(url, true, true, false));
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form is ProgressForm);
            // No line was recorded, so this mode never used the proxy.
            Assert.Empty(requests);

            AppHelpers.ProxyMode(bhv(-2044716021));
            AppHelpers.ProxyType("manual");
            AppHelpers.ProxyHost(proxyAddress);
            AppHelpers.ProxyPort(string.Empty);
            Assert.True(AppHelpers.IsUrlReachable(url, true, false, false));
            // A proxy receives the full URL in the request line, not just the path.
            Assert.Equal("GET " + url + " HTTP/1.1", requests[0]);
            var destination = Path.GetTempFileName();
            Assert.True(AppHelpers.DownloadFile(url, destination, true, false, false, 0));
            Assert.Equal("ok", File.ReadAllText(destination));

            AppHelpers.ProxyMode("registro");
            AppHelpers.FallbackProxyHost(string.Empty);
            AppHelpers.FallbackProxyPort(string.Empty);
            Assert.False(AppHelpers.IsUrlReachable(url, true, false, false));
            // With no fallback proxy, the check fails and the count stays at 2, from the check and
            // download above.
            Assert.Equal(2, requests.Count);

            AppHelpers.FallbackProxyHost(proxyAddress);
            AppHelpers.FallbackProxyPort("x");
            Assert.True(AppHelpers.IsUrlReachable(url, true, false, false));
            Assert.True(AppHelpers.DownloadFile(url, destination, true, false, false, 0));
            // Both calls went through the fallback proxy, adding two more lines.
            Assert.Equal(4, requests.Count);
        } finally {
            proxy.Stop();
        }
    }

    [Fact]
    public void PostDataGivesTheErrorInsteadOfThrowing() => Assert.NotEmpty(AppHelpers.PostData("não é um endereço", "x"));
}
