/*
 * Only loads its markup: a grid rotated about its centre by the named transform.
 */
using System.Windows.Controls;

namespace FenleRix.Controls
{
	public partial class TealSpinner : UserControl
	{
		public TealSpinner()
		{
			this.InitializeComponent();
		}
	}
}
