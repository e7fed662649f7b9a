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

        // The folders of a run are kept until the next run starts: the game saves at nightfall on a
        // thread of its own, which may still be writing when a test ends.
        static readonly string Root = Path.Combine(Path.GetTempPath(), "game-tests");

        static EngineTest()
        {
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
        }

        protected EngineTest()
        {
            EngineLoop.Reset();
            EngineLoop.ThrowExceptions = true;
            DataPath = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            Application.persistentDataPathOverride = DataPath;
        }

        public void Dispose()
        {
            EngineLoop.ThrowExceptions = false;
            EngineLoop.Reset();
        }
    }
}
