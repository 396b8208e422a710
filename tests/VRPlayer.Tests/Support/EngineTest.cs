using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VRPlayer.Tests
{
    internal static class LoopbackSettings
    {
        /// <summary>The fixed loopback ports that the tests start the server stand-ins on.</summary>
        internal const int ApiPort = 47311;
        internal const int MetadataPort = 47312;
        internal const int SsdpPort = 47313;
        internal const int StreamingPort = 47314;

        /// <summary>Before anything reads them: every address the code names points at this machine.</summary>
        [ModuleInitializer]
        internal static void Apply()
        {
            Environment.SetEnvironmentVariable("VRPLAYER_SERVER_ADDRESS", "http://127.0.0.1:" + ApiPort + "/");
            Environment.SetEnvironmentVariable("VRPLAYER_METADATA_SERVER", "http://127.0.0.1:" + MetadataPort);
            Environment.SetEnvironmentVariable("VRPLAYER_SSDP_ADDRESS", "127.0.0.1:" + SsdpPort);
            Environment.SetEnvironmentVariable("VRPLAYER_SCAN_HOSTS", "127.0.0.1:" + StreamingPort);
        }
    }

    /// <summary>Each test starts on a new, empty game in English.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest()
        {
            Engine.Reset();
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        }

        public virtual void Dispose()
        {
            Engine.Reset();
        }

        protected static void Frames(int count, float deltaTime = 1 / 60f)
        {
            for (int i = 0; i < count; i++)
            {
                Engine.RunFrame(deltaTime);
            }
        }

        /// <summary>Runs frames (with real time passing, for the network) until the condition holds.</summary>
        protected static void FramesUntil(Func<bool> condition, float seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Engine.RunFrame(1 / 60f);
                Thread.Sleep(5);
            }
        }
    }
}
