// Stand-in for VdcObjects, the host program's project objects: the base object, the model's
// groups and the topics of the host's issue list.
using System;
using System.ComponentModel;
using VdcCommon;

namespace VdcObjects
{
    public class VdcBaseObject : IVdcObject
    {
        public enum ObjectStates
        {
            Any
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { }
            remove { }
        }

        public void DoAtProjectLoad()
        {
        }

        public void DoAtProjectSave()
        {
        }

        public void AddedToStore()
        {
        }
    }

    public class VdcExplorableBaseObject : VdcBaseObject
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// A group of the model. A group's priority of -1 and tolerance of NaN are unset: the
    /// values of its parent apply.
    /// </summary>
    public class VdcVmGroup : VdcExplorableBaseObject
    {
        public Guid Id { get; } = Guid.NewGuid();
        public Guid ParentId { get; set; }
        public int Priority { get; set; } = -1;
        public double Tolerance { get; set; } = double.NaN;

        public bool IsVisible { get; set; } = true;
    }

    /// <summary>
    /// A topic of the host's issue list, with the place in the model that it is about.
    /// </summary>
    public class VdcTopic : VdcExplorableBaseObject
    {
        public string Description { get; set; }
        public object ViewPoint { get; set; }
        public object LookAt { get; set; }
    }
}
