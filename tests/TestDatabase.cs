using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Diploma.Tests
{
    /// <summary>
    /// Points |DataDirectory| of the connection string at a new folder, so each run starts on a
    /// new Diplom.db that the program's own initializer creates.
    /// </summary>
    internal static class TestDatabase
    {
        [ModuleInitializer]
        internal static void UseNewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "diploma-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
        }
    }
}
