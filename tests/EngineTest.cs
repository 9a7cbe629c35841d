using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine with its own saved-data folder.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory("game-test").FullName;
    }
}
