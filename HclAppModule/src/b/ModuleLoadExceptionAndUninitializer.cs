using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Security.Principal;
using System.Security;

namespace b
{
    /// <summary>
    /// The exception that is thrown when the common language runtime fails to load the C++ module after the module initialization succeeded.
    /// </summary>
    [Serializable]
    class ModuleLoadException : Exception
    {

        public const string Nested = "A nested exception occurred after the primary exception that caused the " + "C++ module to fail to load.\n";

        // Just the Exception pass-through constructors.  The caller is responsible
        //  for passing a message that already has a system generated prefix 
        //  appended.  This is typically called by the shims.
        protected
        ModuleLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public
        ModuleLoadException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        public
        ModuleLoadException(String message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when the common language runtime fails to load the C++ module because an exception was 
    /// thrown during initialization, and an exception was also thrown in the logic to handle the original exception.
    /// </summary>
    [Serializable]
    class ModuleLoadExceptionHandlerException : ModuleLoadException
    {

        private const string formatString = "\n"+
            "{0}: {1}\n"+
            "--- Start of primary exception ---\n"+
            "{2}\n"+
            "--- End of primary exception ---\n"+
            "\n"+
            "--- Start of nested exception ---\n"+
            "{3}\n"+
            "--- End of nested exception ---\n";

        private Exception m_NestedException;

        protected
        ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Extract the nestedException
            m_NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
        }

        public
        ModuleLoadExceptionHandlerException(String message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            m_NestedException = nestedException;
        }

        /// <summary>
        /// The exception that is thrown when the error-handling code runs while an exception is already being handled.
        /// </summary>
        public Exception NestedException
        {
            get
            {
                return m_NestedException;
            }
            set
            {
                m_NestedException = value;
            }
        }

        public override String ToString()
        {
            String s1;
            if (InnerException != null)
                s1 = InnerException.ToString();
            else
                s1 = String.Empty;

            String s2;
            if (m_NestedException != null) 
                s2 = m_NestedException.ToString();
            else 
                s2 = String.Empty;

            // Every null part becomes empty text, so the format never prints the word null.
            return String.Format(formatString, GetType(), Message==null ? String.Empty : Message, s1==null ? String.Empty : s1, s2==null ? String.Empty: s2);
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("NestedException", m_NestedException, typeof(Exception));
        }
    }// class ModuleLoadExceptionHandlerException

    /// <summary>
    /// Stack of unload callbacks; they run when the domain unloads or the process exits, newest
    /// first.
    /// </summary>
    class ModuleUninitializer : System.Collections.Stack
    {

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            // One handler covers both events, so registered callbacks can run twice if both events
            // fire.
            EventHandler handler = new EventHandler(this.SingletonDomainUnload);
            domain.DomainUnload += handler;
            domain.ProcessExit += handler;
        }// .ctor()

        [SecurityCritical]
        static ModuleUninitializer()
        {
            _ModuleUninitializer = new ModuleUninitializer();
        }// .cctor()

        internal static ModuleUninitializer _ModuleUninitializer;

        [SecuritySafeCritical]
        internal void
        AddHandler(EventHandler handler)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                // Enter with ref lockTaken makes sure Exit runs only if the lock was really taken,
                // even when an exception interrupts.
                Monitor.Enter(@lock, ref lockTaken);
                // Prepares the delegate ahead of time so it can run inside a constrained region
                // during unload.
                RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        } //AddHandler()

        [PrePrepareMethod()]
        [SecurityCritical]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockTaken);
                System.Collections.IEnumerator enumerator = this.GetEnumerator();
                try
                {
                    // A throwing callback stops the rest from running, but the enumerator is still
                    // disposed and the lock still released.
                    while (enumerator.MoveNext())
                    {
                        ((EventHandler)enumerator.Current)(source, arguments);
                    }

                } finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
            }finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        }// SingletonDomainUnload()

        /// <summary>
        /// One static lock shared by registration and unload, so no handler can be pushed while the
        /// stack is being walked.
        /// </summary>
        private static object @lock = new object();
    }// class ModuleUninitializer

}
