/*
 * Stand-in for ObjectBuilder (Microsoft.Practices.ObjectBuilder), the dependency injection under the
 * Composite UI Application Block: [CreateNew] properties get a new, built-up object; [ServiceDependency]
 * properties get the owning WorkItem or a service; [EventSubscription] methods are subscribed.
 */
using System;
using System.Reflection;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Microsoft.Practices.ObjectBuilder
{
    /// <summary>
    /// Marks a public settable property that the builder sets to a new instance of the property's type,
    /// made with its parameterless constructor and added to the owning WorkItem's Items (so built up too).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CreateNewAttribute : Attribute
    {
    }

    /// <summary>Builds up objects for a WorkItem; WorkItem collections call it when an object is added.</summary>
    internal static class Builder
    {
        public static void BuildUp(object item, WorkItem workItem)
        {
            var child = item as WorkItem;
            if (child != null && child != workItem)
                child.Parent = workItem;

            foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite)
                    continue;
                if (property.IsDefined(typeof(CreateNewAttribute), true))
                {
                    object created = Activator.CreateInstance(property.PropertyType);
                    workItem.Items.Add(created);
                    property.SetValue(item, created, null);
                }
                else if (property.IsDefined(typeof(ServiceDependencyAttribute), true))
                {
                    object value = property.PropertyType == typeof(WorkItem) ? workItem : workItem.Services.Get(property.PropertyType);
                    property.SetValue(item, value, null);
                }
            }

            foreach (MethodInfo method in item.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                foreach (EventSubscriptionAttribute subscription in method.GetCustomAttributes(typeof(EventSubscriptionAttribute), true))
                    workItem.EventTopics[subscription.Topic].AddSubscription(item, method, workItem);
            }
        }
    }
}
