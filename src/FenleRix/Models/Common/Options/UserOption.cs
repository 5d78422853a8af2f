/*
 * A name/value pair read from the name and value attributes of a useroption element. Both are
 * strings held in dependency properties that default to null, so an absent attribute leaves its
 * value null.
 */
using System.Windows;
using System.Xml.Serialization;

namespace FenleRix.Models.Common.Options
{
    public class UserOption : DependencyObject
    {
        public static readonly DependencyProperty NameProperty =
            DependencyProperty.Register("Name", typeof(string), typeof(UserOption),
            new PropertyMetadata(null));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(string), typeof(UserOption),
            new PropertyMetadata(null));

        [XmlAttribute("name")]
        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        [XmlAttribute("value")]
        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
    }
}
