/*
 * Starts and stops the front plugin. The constructor configures a Serilog logger that writes to
 * Sentry and the host log, initializes both plugin contexts and the view session, then lets
 * AlroTra.Main and State.Main push their disposables onto a shared stack. Dispose stops both
 * modules, disposes every subscription and shuts the view session down, with each step in its own
 * try/catch so one failure doesn't stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Awesome.Iiko.ViewSession;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Plugin.Extension;
using Sentry;
using Serilog;
using Serilog.Events;
using Sentry.Serilog;

namespace Plugin
{
    [PluginLicenseModuleId(21016318)] // Идентификатор разрабатываемого плагина
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Filled by the Run calls; being a stack, Dispose releases the last-registered
        /// subscription first.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;
        private const string projectName = "iiko-alrotra";
        private const string environment = "dev";
        private const string version = "0.1.6";
        private const string sourceName = "plugin";
        private const string sentryDsn = "https://examplePublicKey@sentry.example/0";

        public EntryPoint()
        {
            // Created outside the try so Dispose can still drain it if startup throws part way.
            subscriptions = new Stack<IDisposable>();

            try
            {
                // ShowStartInfo writes through the static Log, so the logger must be set up first;
                // any exception here skips the remaining startup steps and is only written to the
                // host log.
                InitializeComponents();

                ViewSession.Initialize();

                AlroTra.Main.Run(subscriptions);
                State.Main.Run(subscriptions);

                ShowStartInfo();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
        }

        private void ShowStartInfo()
        {
            try
            {
                // Logged at Warning so the Sentry sink, whose MinimumEventLevel is Warning, sends
                // it as an event rather than a breadcrumb.
                Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}", projectName, version, environment);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
        }

        private void InitializeComponents()
        {
            InitializeLogger();

            AlroTra.PluginContext.Initialize();
            State.PluginContext.Initialize();
        }

        private static void InitializeLogger()
        {
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", projectName)
                .Enrich.WithProperty("SourceName", sourceName)
                .Enrich.WithProperty("ReleaseVersion", version)
                .Enrich.WithProperty("ReleaseType", environment)
                .WriteTo.Sentry(item =>
                {
                    item.Dsn = sentryDsn;
                    item.SendDefaultPii = true;
                    item.StackTraceMode = StackTraceMode.Enhanced;
                    item.MaxBreadcrumbs = 300;
                    item.Environment = environment;
                    item.Release = version;
                    // Information-level logs become breadcrumbs, up to 300 kept, attached to the
                    // next Warning-or-higher event.
                    item.MinimumBreadcrumbLevel = LogEventLevel.Information;
                    item.MinimumEventLevel = LogEventLevel.Warning;
                    item.DefaultTags.Add("ProjectName", projectName);
                    item.DefaultTags.Add("SourceName", sourceName);
                    item.DefaultTags.Add("ReleaseVersion", version);
                    item.DefaultTags.Add("ReleaseType", environment);

                    AddIikoTags(item);
                })
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        /// <summary>
        /// Runs while the logger is built, so PluginContext.Operations must already be usable; a
        /// null terminal, group or restaurant adds a null tag value instead of throwing.
        /// </summary>
        private static void AddIikoTags(SentrySerilogOptions item)
        {
            var terminal = PluginContext.Operations.GetHostTerminal();

            item.DefaultTags.Add("TerminalId", terminal?.Id.ToString());
            item.DefaultTags.Add("TerminalName", terminal?.Name);

            var terminalGroup = PluginContext.Operations.GetHostTerminalsGroup();
            item.DefaultTags.Add("TerminalsGroupId", terminalGroup?.Id.ToString());
            item.DefaultTags.Add("TerminalsGroupName", terminalGroup?.Name);

            var restaurant = PluginContext.Operations.GetHostRestaurant();

            item.DefaultTags.Add("RestaurantName", restaurant?.Name);
            item.DefaultTags.Add("DepartmentCode", restaurant?.DepartmentCode);
            item.DefaultTags.Add("CompanyName", restaurant?.CompanyName);
            item.DefaultTags.Add("DepartmentId", restaurant?.DepartmentId.ToString());
        }

        public void Dispose()
        {
            try
            {
                // Each module is stopped in a separate try so a failure in one still lets the
                // other stop; InvalidComObjectException is dropped without logging.
                AlroTra.Main.Stop();
            }
            catch (InvalidComObjectException) // Представление было закрыто
            {
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            try
            {
                State.Main.Stop();
            }
            catch (InvalidComObjectException) // Представление было закрыто
            {
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            while (subscriptions.Any())
            {
                try
                {
                    // Pop runs before Dispose, so a subscription that throws is still removed and
                    // the loop ends.
                    subscriptions.Pop().Dispose();
                }
                catch (InvalidComObjectException) // Представление было закрыто
                {
                }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }
            }

            try
            {
                ViewSession.Shutdown();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Flushes buffered Serilog events before exit; the final message goes directly to
            // PluginContext.Log, which doesn't depend on the closed logger.
            Log.CloseAndFlush();

            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
