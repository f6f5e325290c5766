using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BradeRo
{
    /// <summary>
    /// Raises DeviceArrived and DeviceRemoved when a volume, such as a USB drive, arrives or
    /// leaves. Device broadcasts reach only top-level windows, so it creates a hidden one of its
    /// own; call DestroyHandle when done.
    /// </summary>
    class DriveDetector : NativeWindow
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVTYP_VOLUME = 0x00000002;

        public event EventHandler<DriveDetectorEventArgs> DeviceArrived;
        public event EventHandler<DriveDetectorEventArgs> DeviceRemoved;

        public DriveDetector()
        {
            // No parent and no WS_VISIBLE: a hidden top-level window.
            CreateHandle(new CreateParams());
        }

        protected override void WndProc(ref Message m)
        {
            int wParam = m.WParam.ToInt32();
            if (m.Msg == WM_DEVICECHANGE && (wParam == DBT_DEVICEARRIVAL || wParam == DBT_DEVICEREMOVECOMPLETE))
            {
                // DEV_BROADCAST_HDR: dbch_size, dbch_devicetype, dbch_reserved; then
                // DEV_BROADCAST_VOLUME's dbcv_unitmask at offset 12.
                if (Marshal.ReadInt32(m.LParam, 4) == DBT_DEVTYP_VOLUME)
                {
                    DriveDetectorEventArgs e = new DriveDetectorEventArgs();
                    e.Drive = DriveMaskToLetter(Marshal.ReadInt32(m.LParam, 12)) + ":\\";

                    EventHandler<DriveDetectorEventArgs> handler = (wParam == DBT_DEVICEARRIVAL) ? DeviceArrived : DeviceRemoved;
                    if (handler != null)
                        handler(this, e);
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Bit 0 is A, bit 1 is B and so on; the lowest set bit gives the letter.
        /// </summary>
        private static char DriveMaskToLetter(int mask)
        {
            char letter = 'A';
            while (mask != 0 && (mask & 1) == 0)
            {
                mask >>= 1;
                letter++;
            }
            return letter;
        }
    }
}
