using System;

namespace FenleRix.IPC.Types
{
    public class FirmwareVersion
    {
        public FirmwareVersion(IntPtr wParam, IntPtr lParam)
        {
            Dword v0 = new Dword(wParam);
            _fwRevision = v0.HiWord;
            v0 = new Dword(lParam);
            _fwVersion = v0.HiWord;
            _fwBuild = v0.LoWord;
        }

        public string Value
        {
            get
            {
                return string.Format("{0:x3}.{1:x3}.{2:x5}", _fwVersion, _fwRevision, _fwBuild);
            }
        }

        private ushort _fwVersion;
        private ushort _fwRevision;
        private ushort _fwBuild;
    }
}
