// Stand-in for the Composite UI Application Block (CAB) and its ObjectBuilder, which no registry
// serves: only the members this project calls. A WorkItem builds what it adds: [CreateNew]
// properties get new built objects, [ServiceDependency] ones come from its Services, event
// publications and subscriptions meet by topic, and [CommandHandler] methods join its Commands.
// There is one WorkItem, so every publication scope reaches every subscriber.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    public class WorkItem
    {
        public WorkItem()
        {
            SmartParts = new ManagedObjectCollection(this);
            Items = new ManagedObjectCollection(this);
            Services.Add<WorkItem>(this);
            // Subscriptions with ThreadOption.UserInterface are run on the thread that made this.
            EventTopic.WindowThread = new Control();
            IntPtr madeOnThisThread = EventTopic.WindowThread.Handle;
        }

        public ServiceCollection Services { get; } = new ServiceCollection();
        public ManagedObjectCollection SmartParts { get; private set; }
        public ManagedObjectCollection Items { get; private set; }
        public NamedCollection<Command> Commands { get; } = new NamedCollection<Command>();
        public NamedCollection<EventTopic> EventTopics { get; } = new NamedCollection<EventTopic>();
        public Dictionary<string, IWorkspace> Workspaces { get; } = new Dictionary<string, IWorkspace>();
        public State State { get; } = new State();

        internal object BuildNew(Type type)
        {
            object obj = Activator.CreateInstance(type);
            foreach (PropertyInfo prop in type.GetProperties())
            {
                // A [ServiceDependency] property whose service was never added gets null here,
                // whereas CAB by default throws when a required service is missing.
                if (Attribute.IsDefined(prop, typeof(CreateNewAttribute)))
                    prop.SetValue(obj, BuildNew(prop.PropertyType));
                else if (Attribute.IsDefined(prop, typeof(ServiceDependencyAttribute)))
                    prop.SetValue(obj, Services.Get(prop.PropertyType));
            }
            foreach (EventInfo ev in type.GetEvents())
            {
                foreach (EventPublicationAttribute pub in ev.GetCustomAttributes(typeof(EventPublicationAttribute), true))
                    ev.AddEventHandler(obj, Delegate.CreateDelegate(ev.EventHandlerType, EventTopics[pub.Topic], typeof(EventTopic).GetMethod("Fire")));
            }
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                foreach (EventSubscriptionAttribute sub in method.GetCustomAttributes(typeof(EventSubscriptionAttribute), true))
                    EventTopics[sub.Topic].AddSubscription(obj, method, sub.Thread);
                foreach (CommandHandlerAttribute handler in method.GetCustomAttributes(typeof(CommandHandlerAttribute), true))
                    Commands[handler.CommandName].ExecuteAction += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), obj, method);
            }
            if (obj is Control)
                AddWorkspaces((Control)obj);
            return obj;
        }

        void AddWorkspaces(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is IWorkspace)
                    Workspaces[child.Name] = (IWorkspace)child;
                AddWorkspaces(child);
            }
        }
    }

    /// <summary>Objects the WorkItem built and added, by id.</summary>
    public class ManagedObjectCollection
    {
        readonly WorkItem _workItem;
        readonly Dictionary<string, object> _items = new Dictionary<string, object>();

        internal ManagedObjectCollection(WorkItem workItem)
        {
            _workItem = workItem;
        }

        public T AddNew<T>(string id = null)
        {
            object obj = _workItem.BuildNew(typeof(T));
            _items[id ?? Guid.NewGuid().ToString()] = obj;
            return (T)obj;
        }

        public object this[string id]
        {
            // An unknown id throws KeyNotFoundException here, unlike CAB, whose collection gives
            // null.
            get { return _items[id]; }
        }
    }

    /// <summary>Items by name; a name asked for the first time gets a new item.</summary>
    public class NamedCollection<T> where T : new()
    {
        readonly Dictionary<string, T> _items = new Dictionary<string, T>();

        public T this[string name]
        {
            get
            {
                T item;
                if (!_items.TryGetValue(name, out item))
                    _items[name] = item = new T();
                return item;
            }
        }
    }

    public class ServiceCollection
    {
        readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public void Add<T>(T service)
        {
            _services[typeof(T)] = service;
        }

        public T Get<T>()
        {
            return (T)Get(typeof(T));
        }

        internal object Get(Type type)
        {
            object service;
            _services.TryGetValue(type, out service);
            return service;
        }
    }

    /// <summary>Values by name; a name never set reads as null.</summary>
    public class State
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public object this[string key]
        {
            get
            {
                object value;
                _values.TryGetValue(key, out value);
                return value;
            }
            set { _values[key] = value; }
        }
    }

    public class ModuleInit
    {
        public virtual void Load()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ServiceDependencyAttribute : Attribute
    {
    }
}

namespace Microsoft.Practices.ObjectBuilder
{
    [AttributeUsage(AttributeTargets.Property)]
    public class CreateNewAttribute : Attribute
    {
    }
}
