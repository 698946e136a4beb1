// Stand-in for CAB commands: invokers run the handlers, and the status enables or disables them.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.Commands
{
    /// <summary>
    /// CAB also has an Unavailable status, which hides invokers; this stub has only Enabled and
    /// Disabled.
    /// </summary>
    public enum CommandStatus
    {
        Enabled,
        Disabled,
    }

    public class Command
    {
        readonly List<object> _invokers = new List<object>();
        CommandStatus _status = CommandStatus.Enabled;

        public event EventHandler ExecuteAction;

        public CommandStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                _invokers.ForEach(ShowStatus);
            }
        }

        /// <summary>The invoker's event runs the command; its Enabled follows the status.</summary>
        public void AddInvoker(object invoker, string eventName)
        {
            invoker.GetType().GetEvent(eventName).AddEventHandler(invoker, new EventHandler((sender, e) => Execute()));
            _invokers.Add(invoker);
            ShowStatus(invoker);
        }

        public void Execute()
        {
            if (_status == CommandStatus.Enabled && ExecuteAction != null)
                ExecuteAction(this, EventArgs.Empty);
        }

        void ShowStatus(object invoker)
        {
            invoker.GetType().GetProperty("Enabled").SetValue(invoker, _status == CommandStatus.Enabled);
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class CommandHandlerAttribute : Attribute
    {
        public CommandHandlerAttribute(string commandName)
        {
            CommandName = commandName;
        }

        public string CommandName { get; private set; }
    }
}
