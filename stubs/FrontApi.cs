// Stand-in for the host's plugin API Resto.Front.Api, served by no registry: only the members the plugin calls.
using System;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public static class PluginContext
    {
        public static Host Log { get; set; }
        public static Host Operations { get; set; }
    }

    public sealed class Terminal
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    public sealed class TerminalsGroup
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    public sealed class Restaurant
    {
        public string Name { get; set; }
        public string DepartmentCode { get; set; }
        public string CompanyName { get; set; }
        public Guid DepartmentId { get; set; }
    }
}

namespace Resto.Front.Api.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}

namespace Resto.Front.Api.UI
{
    public interface IViewManager
    {
    }

    public interface IReceiptPrinter
    {
    }
}
