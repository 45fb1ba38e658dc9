/*
 * Test double for Burn's engine: a RealProxy over IBootstrapperEngine that stores
 * SetVariableString values in Variables and logs every other call as its method name and
 * arguments. The Engine is built around that proxy through Engine's non-public constructor and
 * registered in the setup's container together with a singleton MsiFileExtractor. NewApplication
 * and NewCommand fill the non-public members that Burn itself would set. Parallel test runs are
 * turned off for the assembly because all tests share this one recorder.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Ralsaza.Common.Setup.Helpers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ralsaza.Common.Setup.Tests
{
    /// <summary>
    /// Burn as the tests see it: one engine (registered in the setup's container) that records
    /// variables and calls, and bootstrapper applications and commands made the way Burn makes them.
    /// </summary>
    internal sealed class Burn : RealProxy
    {
        /// <summary>
        /// One recorder for all tests; what it holds stays between tests unless a test clears it.
        /// </summary>
        public static readonly Burn Recorder = new Burn();

        /// <summary>
        /// Every call on this Engine reaches Invoke below through the transparent proxy.
        /// </summary>
        public static readonly Engine Engine = (Engine)Activator.CreateInstance(typeof(Engine),
            BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { Recorder.GetTransparentProxy() }, null);

        static Burn()
        {
            // The static constructor runs on first use of Burn, so tests that touch Burn find the
            // engine and the extractor in the container.
            DIHelper.Container.Register(() => Engine);
            Type extractor = typeof(DIHelper).Assembly.GetType("Ralsaza.Common.Setup.MsiFileExtractor");
            // The extractor gets its own application, and as a singleton it keeps queued entries
            // across tests.
            DIHelper.Container.Register(extractor, () => Activator.CreateInstance(extractor, NewApplication()), SimpleInjector.Lifestyle.Singleton);
        }

        private Burn() : base(typeof(IBootstrapperEngine))
        {
        }

        public Dictionary<string, string> Variables { get; } = new Dictionary<string, string>();

        public List<string> Calls { get; } = new List<string>();

        public static Application NewApplication()
        {
            var application = new Application();
            // The Engine property's setter is non-public, so it is set by reflection.
            typeof(BootstrapperApplication).GetProperty("Engine").GetSetMethod(true).Invoke(application, new object[] { Engine });
            return application;
        }

        public static Command NewCommand(string commandLine, LaunchAction action = LaunchAction.Install, Display display = Display.Full)
        {
            // Held as object so the reflection writes go to the one instance that is returned; on
            // a value type, SetValue on an unboxed value would change only a copy.
            object command = new Command();
            typeof(Command).GetField("wzCommandLine", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(command, commandLine);
            typeof(Command).GetField("action", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(command, action);
            typeof(Command).GetField("display", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(command, display);
            return (Command)command;
        }

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            // The string value arrives as a pointer to UTF-16 text, so it is read with
            // PtrToStringUni.
            if (call.MethodName == "SetVariableString")
                Variables[(string)call.Args[0]] = Marshal.PtrToStringUni((IntPtr)call.Args[1]);
            else
                Calls.Add(call.MethodName + " " + string.Join(" ", call.Args));
            // Int-returning methods get 0 and all others null, so each call gets a return value of
            // its declared kind.
            object result = ((MethodInfo)call.MethodBase).ReturnType == typeof(int) ? (object)0 : null;
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }

        /// <summary>
        /// Bare application with an empty Run, so tests can create one without any UI.
        /// </summary>
        internal sealed class Application : BootstrapperApplication
        {
            protected override void Run()
            {
            }
        }
    }
}
