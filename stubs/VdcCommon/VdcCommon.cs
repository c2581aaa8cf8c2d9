// Stand-in for VdcCommon, the core of the host program: the project with its object store and
// events, the serializer's reference list, the observable collection and the licence in force.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using VdcDorvavia;
using VdcObjects;

namespace VdcCommon
{
    public interface IVdcObject : INotifyPropertyChanged
    {
        void DoAtProjectLoad();
        void DoAtProjectSave();
        void AddedToStore();
    }

    /// <summary>
    /// The objects of the open project.
    /// </summary>
    public class VdcObjectStore : IEnumerable<IVdcObject>
    {
        private readonly List<IVdcObject> objects = new List<IVdcObject>();

        public void Add(IVdcObject obj)
        {
            objects.Add(obj);
            obj.AddedToStore();
        }

        internal void Remove(IVdcObject obj)
        {
            objects.Remove(obj);
        }

        internal void Clear()
        {
            objects.Clear();
        }

        /// <summary>
        /// The objects of the given type, or null when none matches.
        /// </summary>
        public List<IVdcObject> GetObjectsOfType(Type type)
        {
            List<IVdcObject> found = objects.Where(o => type.IsInstanceOfType(o)).ToList();
            return found.Count > 0 ? found : null;
        }

        public List<IVdcObject> GetObjectsOfType(Type type, VdcBaseObject.ObjectStates state)
        {
            // Any is the only state there is, so every object of the type matches.
            return GetObjectsOfType(type);
        }

        public IEnumerator<IVdcObject> GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class VdcProject
    {
        public delegate void OnNewProjectCreatingEventHandler(object sender, EventArgs e);
        public delegate void OnProjectLoadedEventHandler(object sender, EventArgs e);

        public static VdcProject Instance { get; } = new VdcProject();

        public VdcObjectStore Store { get; } = new VdcObjectStore();

        public event OnNewProjectCreatingEventHandler OnNewProjectCreated;
        public event OnProjectLoadedEventHandler OnProjectLoaded;
        /// <summary>
        /// Raised with the removed group as the sender.
        /// </summary>
        public event EventHandler OnVmGroupRemoved;

        /// <summary>
        /// The host starts a new project: the store is emptied.
        /// </summary>
        public void CreateNewProject()
        {
            Store.Clear();
            OnNewProjectCreated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The host has read a project's objects into the store.
        /// </summary>
        public void ProjectLoaded()
        {
            OnProjectLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void RemoveVmGroup(VdcVmGroup group)
        {
            Store.Remove(group);
            OnVmGroupRemoved?.Invoke(group, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The list of objects written in full so far, which references point at by index.
    /// </summary>
    public class Serializer
    {
        private readonly List<object> refObjects = new List<object>();

        public bool IsInRefObjectList(object obj)
        {
            return refObjects.Contains(obj);
        }

        /// <summary>
        /// The object's index in the list; an object not yet listed is listed first.
        /// </summary>
        public int GetRefObjectIndex(object obj)
        {
            if (!refObjects.Contains(obj))
            {
                refObjects.Add(obj);
            }
            return refObjects.IndexOf(obj);
        }
    }

    public class ObservableBindingCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Tells the bound views that the items changed in place.
        /// </summary>
        public void RaiseCollectionChanged()
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }

    public static class VdcLicense
    {
        public static LicenseManagerBaseClass License { get; } = new LicenseManagerBaseClass();
    }
}
