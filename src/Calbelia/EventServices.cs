/*
 * Raises an event only when a handler exists. The extension forms let code call Raise directly on
 * an event field that has no subscribers, because an extension call on a null delegate still
 * reaches the null check. DebuggerHidden keeps the debugger from stepping into these helpers.
 */
using System;
using System.Diagnostics;
using System.Windows.Markup;
using System.Windows;

namespace Calbelia
{
    public static class EventServices
    {

        [DebuggerHidden]
        public static void Raise(Delegate handler, object sender, EventArgs e)
        {
            if (handler == null) // precondition(s)
                return;

            // DynamicInvoke binds late, so a delegate whose parameters do not accept (object,
            // EventArgs) fails at run time. An exception thrown by a handler arrives wrapped in
            // TargetInvocationException.
            handler.DynamicInvoke(sender, e);
        }


        [DebuggerHidden]
        public static void Raise(Delegate handler, object sender)
        {
            Raise(handler, sender, EventArgs.Empty);
        }

        [DebuggerHidden]
        public static void Raise<TEventArgs>(EventHandler<TEventArgs> handler, object sender, TEventArgs e) where TEventArgs : EventArgs
        {
            if (handler == null) // precondition(s)
                return;

            handler(sender, e);
        }

    }

    /// <summary>
    /// Allows simplified syntax for raising events
    /// </summary>
    public static class EventExtensions
    {

        [DebuggerHidden]
        public static void Raise(this Delegate handler, object sender, EventArgs e)
        {
            EventServices.Raise(handler, sender, e);
        }


        [DebuggerHidden]
        public static void Raise(this Delegate handler, object sender)
        {
            EventServices.Raise(handler, sender);
        }

        [DebuggerHidden]
        public static void Raise<TEventArgs>(this EventHandler<TEventArgs> handler, object sender, TEventArgs e) where TEventArgs : EventArgs
        {
            EventServices.Raise(handler, sender, e);
        }

    }
}
