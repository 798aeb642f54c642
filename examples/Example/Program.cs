using System;
using System.IO;

/// <summary>Exemplo: valida um CPF ou CNPJ, compara duas versões, calcula o MD5 de um arquivo e grava uma linha no log</summary>
public static class Program {
    public static int Main(string[] args) {
        if (args.Length < 4) {
            Console.WriteLine("Uso: Example.exe <CPF ou CNPJ> <versão 1> <versão 2> <arquivo>");
            return 1;
        }

        // Parte do instalador: a pasta de dados precisa existir antes do primeiro uso de AppHelpers
        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + StringDecryptor.bhv(-2044508299));

        var document = args[0];

        if (AppHelpers.KeepDigitsOnly(document).Length == 14) {
            Console.WriteLine($"CNPJ {(AppHelpers.IsValidCnpj(document) ? "válido" : "inválido")}: {AppHelpers.FormatCnpj(document)}");
        } else {
            Console.WriteLine($"CPF {(AppHelpers.IsValidCpf(document) ? "válido" : "inválido")}: {AppHelpers.FormatCpf(document)}");
        }

        Console.WriteLine($"CompareVersionStrings({args[1]}, {args[2]}) = {AppHelpers.CompareVersionStrings(args[1], args[2])}");
        Console.WriteLine($"MD5 de {args[3]}: {AppHelpers.ComputeFileMd5(args[3])}");
        Console.WriteLine($"Data de hoje: {AppHelpers.GetLocalDate():yyyy-MM-dd}");

        AppHelpers.WriteLogEntry("Exemplo executado para " + document);
        Console.WriteLine("Linha gravada no log da pasta " + AppHelpers.DataFolderPath());
        return 0;
    }
}
