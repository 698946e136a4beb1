// Stand-in for the CAB event broker: publications and subscriptions meet by topic name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    public enum PublicationScope
    {
        Global,
        WorkItem,
        Descendants,
    }

    /// <summary>
    /// CAB also offers a Background option; this stub has only Publisher and UserInterface.
    /// </summary>
    public enum ThreadOption
    {
        Publisher,
        UserInterface,
    }

    public class EventTopic
    {
        internal static Control WindowThread;

        readonly List<KeyValuePair<Action<object, EventArgs>, ThreadOption>> _subscriptions = new List<KeyValuePair<Action<object, EventArgs>, ThreadOption>>();

        internal void AddSubscription(object subscriber, MethodInfo method, ThreadOption thread)
        {
            Action<object, EventArgs> call = (sender, e) =>
            {
                try
                {
                    method.Invoke(subscriber, new object[] { sender, e });
                }
                catch (TargetInvocationException ex)
                {
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                }
            };
            _subscriptions.Add(new KeyValuePair<Action<object, EventArgs>, ThreadOption>(call, thread));
        }

        public void Fire(object sender, EventArgs e)
        {
            foreach (var sub in _subscriptions.ToArray())
            {
                if (sub.Value == ThreadOption.UserInterface && WindowThread.InvokeRequired)
                    WindowThread.Invoke(sub.Key, sender, e);
                else
                    sub.Key(sender, e);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Event)]
    public class EventPublicationAttribute : Attribute
    {
        /// <summary>
        /// The scope is ignored here, so every subscriber to the topic is reached, unlike CAB,
        /// which limits delivery by scope.
        /// </summary>
        public EventPublicationAttribute(string topic, PublicationScope scope)
        {
            Topic = topic;
        }

        public string Topic { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class EventSubscriptionAttribute : Attribute
    {
        public EventSubscriptionAttribute(string topic, ThreadOption thread)
        {
            Topic = topic;
            Thread = thread;
        }

        public string Topic { get; private set; }
        public ThreadOption Thread { get; private set; }
    }
}
