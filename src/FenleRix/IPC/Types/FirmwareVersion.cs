/*
 * Builds a hex version string from two message parameters: the revision comes from wParam's high
 * word, and the version and build come from lParam's high and low words.
 */
using System;

namespace FenleRix.IPC.Types
{
    public class FirmwareVersion
    {
        public FirmwareVersion(IntPtr wParam, IntPtr lParam)
        {
            Dword dword = new Dword(wParam);
            _fwRevision = dword.HiWord;
            dword = new Dword(lParam);
            _fwVersion = dword.HiWord;
            _fwBuild = dword.LoWord;
        }

        public string Value
        {
            get
            {
                // The parts are zero-padded hex, so version 1, revision 2 and build 0x1a give
                // 001.002.0001a.
                return string.Format("{0:x3}.{1:x3}.{2:x5}", _fwVersion, _fwRevision, _fwBuild);
            }
        }

        private ushort _fwVersion;
        private ushort _fwRevision;
        private ushort _fwBuild;
    }
}
