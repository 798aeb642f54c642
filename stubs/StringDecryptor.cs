// Stand-in: substitui a tabela de textos ocultos do programa original, que não faz parte deste código-fonte.
// Não decodifica nada: bhv(id) devolve apenas o próprio número do id como texto.
using System.Globalization;

/// <summary>Stand-in dos textos ocultos: devolve o texto do próprio id, na cultura invariante</summary>
public static class StringDecryptor {
    public static string bhv(int id) => id.ToString(CultureInfo.InvariantCulture);
}
