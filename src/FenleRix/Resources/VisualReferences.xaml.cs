/*
 * Supplies popup placement callbacks with the CustomPopupPlacementCallback signature. Each returns
 * one placement, measured from the target's top-left corner, with the vertical axis as primary.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace FenleRix.Resources
{
    public partial class VisualReferences : ResourceDictionary
    {
        /// <summary>
        /// Puts the popup 6 units left of the target's left edge and 2 below its bottom; popupSize
        /// and offset are unused.
        /// </summary>
        public CustomPopupPlacement[] PopupPlacement_LeftEdgeAlignBottom(Size popupSize, Size targetSize, Point offset)
        {
            CustomPopupPlacement customPopupPlacement = new CustomPopupPlacement(new Point(-6.0, targetSize.Height + 2.0), PopupPrimaryAxis.Vertical);
            CustomPopupPlacement[] ret = new CustomPopupPlacement[] { customPopupPlacement };
            return ret;
        }

        public CustomPopupPlacement[] PopupPlacement_RightEdgeAlignTop(Size popupSize, Size targetSize, Point offset)
        {
            // Aligns the right edges: a 100-wide target and a 40-wide popup give x = 60. The y
            // value puts the popup's bottom 6 units above the target's top.
            CustomPopupPlacement customPopupPlacement = new CustomPopupPlacement(new Point(targetSize.Width - popupSize.Width, -6.0 - popupSize.Height), PopupPrimaryAxis.Vertical);
            CustomPopupPlacement[] ret = new CustomPopupPlacement[] { customPopupPlacement };
            return ret;
        }

        public CustomPopupPlacement[] PopupPlacement_RightEdgeAlignBottom(Size popupSize, Size targetSize, Point offset)
        {
            // Aligns the right edges in the same way and puts the popup's top 6 units below the
            // target's bottom.
            CustomPopupPlacement customPopupPlacement = new CustomPopupPlacement(new Point(targetSize.Width - popupSize.Width, targetSize.Height + 6.0), PopupPrimaryAxis.Vertical);
            CustomPopupPlacement[] ret = new CustomPopupPlacement[] { customPopupPlacement };
            return ret;
        }
    }
}
