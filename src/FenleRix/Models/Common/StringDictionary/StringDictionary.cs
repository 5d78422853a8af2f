using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows;

namespace FenleRix.Models.Common.StringDictionary
{
    [XmlRootAttribute("StringDictionary")]
    public class StringDictionary : DependencyObject
    {
        [XmlArray("Strings")]
        public List<StringDictionaryElement> Strings {
            get { return (List<StringDictionaryElement>)GetValue(StringsProperty); }
            set { SetValue(StringsProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Strings.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty StringsProperty =
            DependencyProperty.Register("Strings", typeof(List<StringDictionaryElement>), typeof(StringDictionary), new PropertyMetadata(null));
    }

    [XmlTypeAttribute("String")]
    public class StringDictionaryElement : DependencyObject
    {
        [XmlAttribute("key")]
        public string Key
        {
            get { return (string)GetValue(KeyProperty); }
            set { SetValue(KeyProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Key.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty KeyProperty =
            DependencyProperty.Register("Key", typeof(string), typeof(StringDictionaryElement), new PropertyMetadata(null));
        

        [XmlText]
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Text.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(StringDictionaryElement), new PropertyMetadata(null));
    }
}
