/*
 * A key of a device view: a toggle button that stays checked while its key is being reassigned.
 */
using System.Windows.Controls.Primitives;

namespace FenleRix.Controls
{
	public class ZoomButton : ToggleButton
	{
	}
}
