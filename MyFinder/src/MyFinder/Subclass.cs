/*
 * Attaches to an existing window handle and lets subscribers see every message that reaches it.
 * WndProc runs the default handling first and then raises the event, so handlers see the message
 * after that processing and can change it through the ref parameter. SendWndProc runs only the
 * default handling and skips the subscribers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace MyFinder
{
    public class Subclass : NativeWindow
    {
        public delegate void WindowsEventHandler(ref Message uMsg);
        private WindowsEventHandler windowsEventHandler;

        public event WindowsEventHandler NativeWindowsEvent
        {
            // The add and remove accessors lock on the instance, so concurrent subscribe and
            // unsubscribe calls can't lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                windowsEventHandler = (WindowsEventHandler)System.Delegate.Combine(windowsEventHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                windowsEventHandler = (WindowsEventHandler)System.Delegate.Remove(windowsEventHandler, value);
            }
        }

        public Subclass(System.IntPtr pWindowHandle)
        {
            AssignHandle(pWindowHandle);
        }

        protected override void WndProc(ref Message uMsg)
        {
            base.WndProc(ref uMsg);
            if (windowsEventHandler != null)
            {
                windowsEventHandler(ref uMsg);
            }
        }

        public void SendWndProc(ref Message uMsg)
        {
            base.WndProc(ref uMsg);
        }
    }
}
