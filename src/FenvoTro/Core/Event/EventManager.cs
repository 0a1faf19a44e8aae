/*
 * Keeps multicast delegates keyed either by event name or by payload type, so senders and
 * listeners meet without references to each other. Adding combines a listener onto the stored
 * delegate. Removing subtracts it and deletes the key once nothing is left. Sending invokes the
 * stored delegate through DynamicInvoke: named events carry no argument, and typed events pass one
 * value of T.
 */
using System;
using System.Collections.Generic;

namespace FenvoTro.Core.Event
{
    public class EventManager
    {
        /// <summary>
        /// Stored as Delegate so each entry can hold a combined invocation list.
        /// </summary>
        private readonly Dictionary<string, Delegate> stringListeners = new Dictionary<string, Delegate>();
        private readonly Dictionary<Type, Delegate> listeners = new Dictionary<Type, Delegate>();
        
        #region strings
        
        public void AddListener(string eventName, Action listener)
        {
            if (null == listener)
                return;

            // Adding the same listener twice combines it twice, so it runs twice per send and must
            // be removed twice.
            if (!stringListeners.ContainsKey(eventName))
                stringListeners.Add(eventName, listener);
            else
                stringListeners[eventName] = Delegate.Combine(stringListeners[eventName], listener);
        }

        public void RemoveListener(string eventName, Action listener)
        {
            if (null == listener)
                return;

            if (stringListeners.ContainsKey(eventName))
            {
                // Delegate.Remove drops the last matching occurrence and returns null when the
                // list is empty, which lets the key be deleted.
                stringListeners[eventName] = Delegate.Remove(stringListeners[eventName], listener);

                if (null == stringListeners[eventName])
                    stringListeners.Remove(eventName);
            }
        }

        public void SendEvent(string eventName)
        {
            if (stringListeners.ContainsKey(eventName))
                stringListeners[eventName]?.DynamicInvoke();
        }

        public void AddListener<T>(Action<T> listener)
        {
            if (null == listener)
                return;

            Type type = typeof(T);
            if (!listeners.ContainsKey(type))
                listeners.Add(type, listener);
            else
                listeners[type] = Delegate.Combine(listeners[type], listener);
        }

        public void RemoveListener<T>(Action<T> listener)
        {
            if (null == listener)
                return;

            Type type = typeof(T);
            if (listeners.ContainsKey(type))
            {
                listeners[type] = Delegate.Remove(listeners[type], listener);

                if (null == listeners[type])
                    listeners.Remove(type);
            }
        }

        public void SendEvent<T>(T parameter)
        {
            // The key is the static type T, not the runtime type of the parameter, so
            // SendEvent<Base>(derived) reaches only Action<Base> listeners.
            Type type = typeof(T);
            if (listeners.ContainsKey(type))
            {
                listeners[type].DynamicInvoke(new object[] {parameter});
            }
        }
        
        #endregion
    }
}
