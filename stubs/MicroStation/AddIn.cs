// Stand-in for MicroStation's add-in host (MicroStation, a CAD host, can't be had here): it loads an add-in
// assembly as "mdl load" does, calls Run, raises the add-in's events and unloads it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Bentley.MstnPlatformNET
{
    /// <summary>
    /// Marks the add-in class that loading an assembly creates.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddInAttribute : Attribute
    {
        public string MdlTaskID { get; set; }
    }

    public abstract class AddIn
    {
        /// <summary>
        /// The add-ins loaded in this session, in load order.
        /// </summary>
        internal static readonly List<AddIn> Loaded = new List<AddIn>();

        public delegate void ReloadEventHandler(AddIn sender, ReloadEventArgs eventArgs);
        public delegate void UnloadedEventHandler(AddIn sender, UnloadedEventArgs eventArgs);
        public delegate void ModelChangedEventHandler(AddIn senderIn, ModelChangedEventArgs eventArgsIn);

        public class ReloadEventArgs : EventArgs { }
        public class UnloadedEventArgs : EventArgs { }
        public class UnloadingEventArgs : EventArgs { }

        public class ModelChangedEventArgs : EventArgs
        {
            public enum ChangeType
            {
                Active,
            }

            internal ModelChangedEventArgs(Bentley.DgnPlatformNET.DgnModelRef modelRef, ChangeType change)
            {
                DgnModelRef = modelRef;
                Change = change;
            }

            public ChangeType Change { get; private set; }
            public Bentley.DgnPlatformNET.DgnModelRef DgnModelRef { get; private set; }
        }

        public event ReloadEventHandler ReloadEvent;
        public event UnloadedEventHandler UnloadedEvent;
        public event ModelChangedEventHandler ModelChangedEvent;

        protected AddIn(IntPtr mdlDesc)
        {
        }

        protected abstract int Run(string[] commandLine);

        protected virtual void OnUnloading(UnloadingEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Loads an add-in assembly as "mdl load" does: creates the class that carries AddInAttribute
        /// through its IntPtr constructor, then calls Run.
        /// </summary>
        public static AddIn Load(string assemblyPath)
        {
            Type type = Assembly.LoadFrom(assemblyPath).GetTypes().First(t => t.IsDefined(typeof(AddInAttribute), false));
            AddIn addIn = (AddIn)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { IntPtr.Zero }, null);
            Loaded.Add(addIn);
            addIn.Run(new string[0]);
            return addIn;
        }

        /// <summary>
        /// Unloads the add-in as "mdl unload" does: OnUnloading, then UnloadedEvent.
        /// </summary>
        public void Unload()
        {
            OnUnloading(new UnloadingEventArgs());
            Loaded.Remove(this);
            UnloadedEvent?.Invoke(this, new UnloadedEventArgs());
        }

        internal void RaiseModelChanged(ModelChangedEventArgs eventArgs)
        {
            ModelChangedEvent?.Invoke(this, eventArgs);
        }
    }
}
