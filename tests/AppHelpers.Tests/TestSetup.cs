using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Faz a parte do instalador: cria a pasta de dados antes do primeiro uso de AppHelpers</summary>
public class DataFolderFixture {
    public DataFolderFixture() => Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + StringDecryptor.bhv(-2044508299));
}

[CollectionDefinition("AppHelpers")]
public class AppHelpersCollection : ICollectionFixture<DataFolderFixture> {
}
