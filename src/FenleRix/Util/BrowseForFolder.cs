/*
 * The system's folder picker, owned by the given window. Result tells whether a folder was chosen,
 * and SelectFolder returns its path.
 */
using System;
using System.Windows.Forms;

namespace FenleRix.Util
{
	public class BrowseForFolder
	{
		public bool Result { get; private set; }

		public string SelectFolder(string caption, string initialPath, IntPtr ownerHandle)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				dialog.Description = caption;
				dialog.SelectedPath = initialPath;
				Result = DialogResult.OK == dialog.ShowDialog(new OwnerWindow(ownerHandle));
				return Result ? dialog.SelectedPath : null;
			}
		}

		private class OwnerWindow : IWin32Window
		{
			public OwnerWindow(IntPtr handle)
			{
				Handle = handle;
			}

			public IntPtr Handle { get; private set; }
		}
	}
}
