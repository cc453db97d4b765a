/*
 * Stand-in for the Composite UI Application Block's event broker (Microsoft.Practices.CompositeUI.EventBroker):
 * named event topics whose Fire calls, synchronously, the [EventSubscription] methods of the objects that
 * were built up through a WorkItem, within the publication scope.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    /// <summary>Which subscribers a fired topic reaches, seen from the firing WorkItem.</summary>
    public enum PublicationScope
    {
        /// <summary>Subscribers in every WorkItem.</summary>
        Global,
        /// <summary>Subscribers of the firing WorkItem only.</summary>
        WorkItem,
        /// <summary>Subscribers of the firing WorkItem and of its descendants.</summary>
        Descendants
    }

    /// <summary>
    /// Subscribes a public method (object sender, SomeEventArgs e) to the named topic when its object is
    /// built up through a WorkItem (added to its Items, SmartParts or WorkItems).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class EventSubscriptionAttribute : Attribute
    {
        public EventSubscriptionAttribute(string topic)
        {
            Topic = topic;
        }

        public string Topic { get; private set; }
    }

    /// <summary>A named event that any object of the application can fire.</summary>
    public class EventTopic
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        internal EventTopic(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Calls the subscribers within the scope, seen from the WorkItem, in the order they subscribed; a
        /// subscriber's exception stops the firing and reaches the caller.
        /// </summary>
        public void Fire(object sender, EventArgs e, WorkItem workItem, PublicationScope scope)
        {
            foreach (Subscription subscription in _subscriptions.ToArray())
            {
                if (scope == PublicationScope.Global
                    || subscription.WorkItem == workItem
                    || (scope == PublicationScope.Descendants && _IsDescendant(subscription.WorkItem, workItem)))
                {
                    try
                    {
                        subscription.Method.Invoke(subscription.Subscriber, new[] { sender, e });
                    }
                    catch (TargetInvocationException ex)
                    {
                        // the subscriber's own exception reaches the caller
                        ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    }
                }
            }
        }

        internal void AddSubscription(object subscriber, MethodInfo method, WorkItem workItem)
        {
            _subscriptions.Add(new Subscription { Subscriber = subscriber, Method = method, WorkItem = workItem });
        }

        internal void RemoveSubscriber(object subscriber)
        {
            _subscriptions.RemoveAll(s => s.Subscriber == subscriber);
        }

        private static bool _IsDescendant(WorkItem candidate, WorkItem ancestor)
        {
            for (WorkItem item = candidate; item != null; item = item.Parent)
            {
                if (item == ancestor)
                    return true;
            }
            return false;
        }

        private class Subscription
        {
            public object Subscriber;
            public MethodInfo Method;
            public WorkItem WorkItem;
        }
    }

    /// <summary>The event topics by name; a topic is made the first time its name is asked for.</summary>
    public class EventTopicCollection
    {
        private readonly Dictionary<string, EventTopic> _topics = new Dictionary<string, EventTopic>();

        internal EventTopicCollection()
        {
        }

        public EventTopic this[string name]
        {
            get
            {
                EventTopic topic;
                if (!_topics.TryGetValue(name, out topic))
                {
                    topic = new EventTopic(name);
                    _topics.Add(name, topic);
                }
                return topic;
            }
        }

        internal void RemoveSubscriber(object subscriber)
        {
            foreach (EventTopic topic in _topics.Values)
                topic.RemoveSubscriber(subscriber);
        }
    }
}
