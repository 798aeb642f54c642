using System.Windows.Forms;

/// <summary>Informações do programa usadas nas mensagens</summary>
public static class AppInfo {
    /// <summary>Nome do produto, usado como título das caixas de mensagem</summary>
    public static string ProductName() => Application.ProductName;
}
