/*
 * The plain buttons of the device views (More, Restore, Your devices, video download).
 */
using System.Windows.Controls;

namespace FenleRix.Controls
{
	public class IconButton : Button
	{
	}
}
