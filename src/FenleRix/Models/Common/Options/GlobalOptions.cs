/*
 * Root useroptions element holding a list of useroption entries. The list sits in a dependency
 * property, so bindings are notified when the whole list is replaced but not when items are added
 * to it.
 */
using System.Windows;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenleRix.Models.Common.Options
{
    [XmlRoot("useroptions", IsNullable=false)]
    public class GlobalOptions : DependencyObject
    {
        public static readonly DependencyProperty UserOptionsProperty =
            DependencyProperty.Register("UserOptions", typeof(List<UserOption>), typeof(GlobalOptions),
            new PropertyMetadata(null));


        [XmlElement("useroption")]
        public List<UserOption> UserOptions
        {
            get { return (List<UserOption>)GetValue(UserOptionsProperty); }
            set { SetValue(UserOptionsProperty, value); }
        }
    }
}
