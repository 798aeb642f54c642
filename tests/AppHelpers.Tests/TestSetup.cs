using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Faz a parte do instalador: cria a pasta de dados antes do primeiro uso de AppHelpers</summary>
public class DataFolderFixture {
    public DataFolderFixture() => Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + StringDecryptor.bhv(-2044508299));
}

[CollectionDefinition("AppHelpers")]
public class AppHelpersCollection : ICollectionFixture<DataFolderFixture> {
}

public static class TestHelpers {
    /// <summary>Responde a próxima caixa de mensagem: um timer acha a caixa aberta e clica o botão com o texto informado</summary>
    public static void AnswerMessageBox(string buttonText) {
        var timer = new Timer { Interval = 200 };

        timer.Tick += (sender, e) => {
            var button = Application.OpenForms.Cast<Form>().SelectMany(form => form.Controls.OfType<Button>()).FirstOrDefault(control => control.Text == buttonText);

            if (button != null) {
                timer.Stop();
                button.PerformClick();
            }
        };

        timer.Start();
    }

    public static int FreePort() {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>Pasta temporária nova, vazia</summary>
    public static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
}
