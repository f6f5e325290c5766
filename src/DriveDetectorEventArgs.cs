using System;
using System.Windows.Forms;

namespace BradeRo
{
    /// <summary>Device event.</summary>
    public class DriveDetectorEventArgs : EventArgs
    {
        /// <summary>Device event argument constructor.</summary>
        public DriveDetectorEventArgs()
        {
            // The defaults allow the event, name no drive and leave query-remove messages unhooked
            // until a handler sets them.
            Cancel          = false;
            Drive           = "";
            HookQueryRemove = false;
        }

        /// <summary>Allow/Deny event.</summary>
        public bool Cancel;
        /// <summary>Drive letter.</summary>
        public string Drive;
        /// <summary>Hook Query Remove messages.</summary>
        public bool HookQueryRemove;
    }
}
