using System.Drawing;
using System.Windows.Forms;

/// <summary>Janela pequena que mostra o andamento de uma operação</summary>
public class ProgressForm : Form {
    private readonly Label messageLabel = new() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

    public ProgressForm() {
        Size = new Size(320, 90);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterScreen;
        ControlBox = false;
        ShowInTaskbar = false;
        Controls.Add(messageLabel);
    }

    /// <summary>Define o texto mostrado na janela</summary>
    public void SetMessage(string text) => messageLabel.Text = text;
}
