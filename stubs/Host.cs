// Plain stand-in of the host program's side: one terminal and one restaurant, the plug-in log
// written as text lines to a TextWriter. It does not check the plug-in's licence module id.
using System;
using System.IO;
using Resto.Front.Api;
using Resto.Front.Api.Data.Organization;

namespace Stubs
{
    public sealed class Host : ILog, IOperationService, ITerminal, IRestaurant
    {
        private readonly TextWriter writer;
        private readonly string terminalName;
        private readonly string restaurantName;

        /// <summary>
        /// Fills PluginContext with this host, as the host does before it creates a plug-in.
        /// </summary>
        public Host(string terminalName, string restaurantName, string departmentCode, TextWriter writer)
        {
            this.terminalName = terminalName;
            this.restaurantName = restaurantName;
            DepartmentCode = departmentCode;
            this.writer = writer;
            PluginContext.Log = this;
            PluginContext.Operations = this;
        }

        public Guid Id { get; } = Guid.NewGuid();
        string ITerminal.Name => terminalName;
        string IRestaurant.Name => restaurantName;
        public string DepartmentCode { get; }

        public ITerminal GetHostTerminal() => this;
        public IRestaurant GetHostRestaurant() => this;

        public void Info(string message) => writer.WriteLine("INFO " + message);
        public void Warn(string message) => writer.WriteLine("WARN " + message);
        public void Error(string message) => writer.WriteLine("ERROR " + message);
        public void Error(string message, Exception exception) => writer.WriteLine("ERROR " + message + " " + exception);
    }
}
