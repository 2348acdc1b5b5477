using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BeltaFen.Desktop.Tests
{
    /// <summary>
    /// The program reads and writes database.json and session.json in the working directory: tests
    /// run in a throw-away one, entered before the application context is first built.
    /// </summary>
    internal static class Workspace
    {
        internal static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "beltafen-tests-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// The program's context, built in the throw-away folder and loaded as Program.Main loads it.
        /// </summary>
        internal static ApplicationContext Context => Loaded.Value;

        private static readonly Lazy<ApplicationContext> Loaded = new(() =>
        {
            Environment.CurrentDirectory = Folder;
            var context = ApplicationContext.Instance;
            context.Model.Load();
            context.Session.Load();
            return context;
        });
    }
}
