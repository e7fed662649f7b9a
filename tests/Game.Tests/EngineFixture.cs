using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process: the tests run one at a time, each on a fresh world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public abstract class EngineTest : IDisposable
    {
        protected readonly string DataPath;

        protected EngineTest()
        {
            EngineLoop.Reset();
            EngineLoop.ThrowExceptions = true;
            DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Application.persistentDataPathOverride = DataPath;
        }

        public void Dispose()
        {
            EngineLoop.ThrowExceptions = false;
            EngineLoop.Reset();
            if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
        }
    }
}
