// Stand-in: substitui o editor de texto rico comercial (RichEditControl), que nenhum registro de pacotes daqui serve.
// Só tem os membros que AppHelpers chama, e trabalha de verdade sobre o texto simples do controle (Text):
// busca, substituição e numeração de parágrafos ("1. ", "2. " no início de cada um).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Commands;

namespace DevExpress.XtraRichEdit {
    /// <summary>Controle de edição cujo documento é o seu próprio texto, com um parágrafo por linha</summary>
    public class RichEditControl : Control {
        public RichEditControl() => Document = new Document(this);

        public Document Document { get; }

        /// <summary>O único comando que existe aqui é o da numeração</summary>
        public RichEditCommand CreateCommand(RichEditCommandId commandId) => new(this);
    }
}

namespace DevExpress.XtraRichEdit.API.Native {
    public enum SearchOptions {
        None
    }

    /// <summary>Posição de um caractere no texto do documento</summary>
    public class DocumentPosition {
        private readonly int position;

        public DocumentPosition(int position) => this.position = position;

        public int ToInt() => position;
    }

    /// <summary>Trecho do documento: início e tamanho</summary>
    public class DocumentRange {
        public DocumentRange(int start, int length) {
            Start = new DocumentPosition(start);
            Length = length;
        }

        public DocumentPosition Start { get; }

        public int Length { get; }
    }

    /// <summary>Busca de um texto, do início do documento para o fim</summary>
    public class DocumentSearch {
        private readonly Control owner;
        private readonly string text;

        public DocumentSearch(Control owner, string text) {
            this.owner = owner;
            this.text = text;
        }

        public DocumentRange CurrentResult { get; private set; }

        /// <summary>Vai para a próxima ocorrência; retorna false quando não há mais nenhuma</summary>
        public bool FindNext() {
            var from = CurrentResult == null ? 0 : CurrentResult.Start.ToInt() + CurrentResult.Length;
            var found = from > owner.Text.Length ? -1 : owner.Text.IndexOf(text, from, StringComparison.Ordinal);
            CurrentResult = found < 0 ? null : new DocumentRange(found, text.Length);
            return found >= 0;
        }
    }

    /// <summary>Documento do controle: o seu texto e a seleção atual</summary>
    public class Document {
        private readonly Control owner;

        public Document(Control owner) => this.owner = owner;

        public DocumentRange Selection { get; set; } = new(0, 0);

        public DocumentSearch StartSearch(string text) => new(owner, text);

        public DocumentRange CreateRange(int start, int length) => new(start, length);

        /// <summary>Substitui todas as ocorrências do texto</summary>
        public void ReplaceAll(string find, string replace, SearchOptions options) => owner.Text = owner.Text.Replace(find, replace);
    }
}

namespace DevExpress.XtraRichEdit.Commands {
    public enum RichEditCommandId {
        ToggleNumberingListItem
    }

    /// <summary>Comando do editor; a numeração liga ou desliga a lista nos parágrafos tocados pela seleção</summary>
    public class RichEditCommand {
        private static readonly Regex numberPrefix = new(@"^\d+\. ");
        private readonly RichEditControl editor;

        public RichEditCommand(RichEditControl editor) => this.editor = editor;

        public void Execute() {
            var selection = editor.Document.Selection;
            var first = selection.Start.ToInt();
            var last = first + Math.Max(selection.Length - 1, 0);
            var paragraphs = editor.Text.Split('\n');
            var touched = new List<int>();
            var start = 0;

            for (var index = 0; index < paragraphs.Length; index++) {
                var end = start + paragraphs[index].Length;

                if (start <= last && end >= first) {
                    touched.Add(index);
                }

                start = end + 1;
            }

            var numbered = touched.Count > 0 && numberPrefix.IsMatch(paragraphs[touched[0]]);

            for (var number = 0; number < touched.Count; number++) {
                var paragraph = paragraphs[touched[number]];
                paragraphs[touched[number]] = numbered ? numberPrefix.Replace(paragraph, string.Empty) : (number + 1) + ". " + paragraph;
            }

            editor.Text = string.Join("\n", paragraphs);
        }
    }
}
