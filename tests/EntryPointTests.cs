/*
 * xUnit builds a new class instance for each test, so each test gets a fresh Host that rebinds the
 * static log and operations. Each test then loads or unloads EntryPoint and checks the menu
 * captions and the logged lines.
 */
using System;
using Plugin.Extension;
using Resto.Front.Api;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
    public sealed class EntryPointTests
    {
        private readonly Host host = new Host(new Terminal { Id = Guid.NewGuid(), Name = "Till 1" }, null, new Restaurant { Name = "Cafe" });

        [Fact]
        public void LoadAddsTheButtonAndLogsTheStart()
        {
            using (new EntryPoint())
            {
                Assert.Equal(new[] { "MenuApp Config" }, host.Menu.Keys);
                Assert.Equal(new[] { "WARN Start project:\"iiko-alrotra\", version:\"0.1.6\", env:\"dev\"" }, host.LogLines);
            }
        }

        [Fact]
        public void UnloadRemovesTheButtonAndLogsTheStop()
        {
            new EntryPoint().Dispose();
            Assert.Empty(host.Menu);
            Assert.DoesNotContain(host.LogLines, line => line.StartsWith("ERROR"));
            Assert.Equal("INFO Plugin stopped.", host.LogLines[host.LogLines.Count - 1]);
        }

        [Fact]
        public void FailedStartIsLoggedAndDoesNotThrow()
        {
            // Clearing Operations after the Host set it makes the plugin's start throw
            // NullReferenceException. The test expects the constructor to log that error and not
            // rethrow it.
            PluginContext.Operations = null;
            new EntryPoint();
            // Assert.Single also fails if more than one line was logged, for example a start
            // warning before the error.
            Assert.Equal("ERROR Object reference not set to an instance of an object (NullReferenceException)", Assert.Single(host.LogLines));
        }

        [Fact]
        public void IikoSinkMapsLevels()
        {
            using (var logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.IikoSink().CreateLogger())
            {
                logger.Debug("Debug {Number}", 1);
                logger.Warning("Warning");
                logger.Error(new InvalidOperationException(), "Error");
                logger.Fatal("Fatal");
            }

            // Debug with {Number} = 1 renders as "Debug 1". Fatal has no exception, so the
            // exception type name is null and the line ends in "()".
            Assert.Equal(new[] { "INFO Debug 1", "WARN Warning", "ERROR Error (InvalidOperationException)", "ERROR Fatal ()" }, host.LogLines);
        }
    }
}
