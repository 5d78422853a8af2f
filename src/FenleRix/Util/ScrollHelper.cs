/*
 * Depth-first search of a WPF visual tree for the first ScrollViewer. It checks the given object
 * before its children, and the children in index order. It returns null when the subtree holds
 * none, so callers must check the result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FenleRix.Util
{
    class ScrollHelper
    {
        public static DependencyObject GetScrollViewer(DependencyObject o)
        {
            // Return the DependencyObject if it is a ScrollViewer
            if (o is ScrollViewer)
            { return o; }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
            {
                var child = VisualTreeHelper.GetChild(o, i);

                // The first non-null result ends the walk. A deep match in an earlier child
                // therefore wins over a shallow one in a later child.
                var result = GetScrollViewer(child);
                if (result == null)
                {
                    continue;
                }
                else
                {
                    return result;
                }
            }
            return null;
        }
    }
}
