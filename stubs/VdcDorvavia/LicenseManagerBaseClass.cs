// Stand-in for VdcDorvavia's licence manager, which asks a licence server. This one stands for a
// server that refuses: no feature is ever licensed, and nothing here can change that.
using System;

namespace VdcDorvavia
{
    public class LicenseManagerBaseClass
    {
        public enum Features
        {
            COLLISION,
            ISSUES,
            VmClashAnalyzer
        }

        /// <summary>
        /// Raised when the licence state changes; the refusing server never changes it.
        /// </summary>
        public event EventHandler OnKakeStateUpdated
        {
            add { }
            remove { }
        }

        public bool IsValid(Features feature)
        {
            return false;
        }
    }
}
