/*
 * Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI): the WorkItem with
 * its services, items, smart parts, child work items, workspaces and event topics; the module start
 * class; and the attribute that asks the builder for a service or the owning WorkItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// A unit of the application: holds services, objects built for it (items, smart parts, child
    /// work items), workspaces and, through its root, the event topics.
    /// </summary>
    public class WorkItem
    {
        private readonly EventTopicCollection _eventTopics = new EventTopicCollection();

        public WorkItem()
        {
            Services = new ServiceCollection(this);
            Items = new ManagedObjectCollection<object>(this, () => Parent == null ? null : Parent.Items);
            SmartParts = new ManagedObjectCollection<object>(this, () => Parent == null ? null : Parent.SmartParts);
            WorkItems = new ManagedObjectCollection<WorkItem>(this, () => Parent == null ? null : Parent.WorkItems);
            Workspaces = new ManagedObjectCollection<IWorkspace>(this, () => Parent == null ? null : Parent.Workspaces);
        }

        /// <summary>The work item this one was added to; null for the root.</summary>
        public WorkItem Parent { get; internal set; }

        public ServiceCollection Services { get; private set; }

        public ManagedObjectCollection<object> Items { get; private set; }

        public ManagedObjectCollection<object> SmartParts { get; private set; }

        public ManagedObjectCollection<WorkItem> WorkItems { get; private set; }

        public ManagedObjectCollection<IWorkspace> Workspaces { get; private set; }

        /// <summary>The event topics by name; every work item shares those of its root.</summary>
        public EventTopicCollection EventTopics
        {
            get { return Parent == null ? _eventTopics : Parent.EventTopics; }
        }
    }

    /// <summary>The services of a work item, one per registered type.</summary>
    public class ServiceCollection
    {
        private readonly WorkItem _workItem;
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        internal ServiceCollection(WorkItem workItem)
        {
            _workItem = workItem;
        }

        /// <summary>Registers a service under the type T.</summary>
        public void Add<T>(T service)
        {
            _services[typeof(T)] = service;
        }

        /// <summary>The service registered under T in this work item or a parent; null when absent.</summary>
        public T Get<T>()
        {
            return (T)Get(typeof(T));
        }

        /// <summary>The service registered under the type in this work item or a parent; null when absent.</summary>
        public object Get(Type serviceType)
        {
            object service;
            if (_services.TryGetValue(serviceType, out service))
                return service;
            return _workItem.Parent == null ? null : _workItem.Parent.Services.Get(serviceType);
        }
    }

    /// <summary>Objects that belong to a work item, by id; each is built up when added.</summary>
    public class ManagedObjectCollection<TItem> : IEnumerable<TItem>
    {
        private readonly WorkItem _workItem;
        private readonly Func<ManagedObjectCollection<TItem>> _parentCollection;
        private readonly Dictionary<string, TItem> _items = new Dictionary<string, TItem>();

        internal ManagedObjectCollection(WorkItem workItem, Func<ManagedObjectCollection<TItem>> parentCollection)
        {
            _workItem = workItem;
            _parentCollection = parentCollection;
        }

        /// <summary>The object with the id in this work item or a parent; default when absent.</summary>
        public TItem this[string id]
        {
            get
            {
                TItem item;
                if (_items.TryGetValue(id, out item))
                    return item;
                var parent = _parentCollection();
                return parent == null ? default(TItem) : parent[id];
            }
        }

        /// <summary>Creates a T with its parameterless constructor, builds it up and adds it.</summary>
        public T AddNew<T>() where T : TItem
        {
            return AddNew<T>(Guid.NewGuid().ToString());
        }

        /// <summary>Creates a T with its parameterless constructor, builds it up and adds it under the id.</summary>
        public T AddNew<T>(string id) where T : TItem
        {
            T item = Activator.CreateInstance<T>();
            Add(item, id);
            return item;
        }

        public void Add(TItem item)
        {
            Add(item, Guid.NewGuid().ToString());
        }

        /// <summary>Builds the object up for this work item and adds it under the id.</summary>
        public void Add(TItem item, string id)
        {
            Builder.BuildUp(item, _workItem);
            _items[id] = item;
        }

        /// <summary>Takes the object out and ends its event subscriptions.</summary>
        public void Remove(TItem item)
        {
            foreach (var pair in new List<KeyValuePair<string, TItem>>(_items))
            {
                if (Equals(pair.Value, item))
                    _items.Remove(pair.Key);
            }
            _workItem.EventTopics.RemoveSubscriber(item);
        }

        public bool Contains(TItem item)
        {
            return _items.ContainsValue(item);
        }

        public IEnumerator<TItem> GetEnumerator()
        {
            return _items.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Marks a settable property that the builder fills: with the owning WorkItem when the property is
    /// of type WorkItem, otherwise with the service of the property's type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ServiceDependencyAttribute : Attribute
    {
    }

    /// <summary>The start class of a module; the shell builds it through a WorkItem and calls Load.</summary>
    public abstract class ModuleInit
    {
        public virtual void Load()
        {
        }
    }
}
