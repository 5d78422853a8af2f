/*
 * Bindable holder for a gesture task's name, numeric id and tri-state enabled flag, each kept in a
 * dependency property so bindings see changes. The defaults are an empty name, id 0 and a null
 * enabled state. The three-argument constructor runs the empty one first and then assigns all
 * three values through the wrappers.
 */
using System;
using System.Windows;

namespace FenleRix.Util
{
    public class ObservableGestureTask : DependencyObject
    {
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register(
                                                    "Name", typeof(String), typeof(ObservableGestureTask), new PropertyMetadata(String.Empty));

        public static readonly DependencyProperty IdProperty = DependencyProperty.Register(
                                                    "Id", typeof(Int32), typeof(ObservableGestureTask), new PropertyMetadata(default(Int32)));

        /// <summary>
        /// Registered as a nullable Boolean, so SetValue accepts null as well as true and false.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register(
                                                   "IsEnabled", typeof(Nullable<Boolean>), typeof(ObservableGestureTask), new PropertyMetadata(null));

        public String Name
        {
            get { return (String)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        public Int32 Id
        {
            get { return (Int32)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }

        public Nullable<Boolean> IsEnabled
        {
            get { return (Nullable<Boolean>)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        public ObservableGestureTask()
        {
        }

        public ObservableGestureTask(string name, Int32 id, Nullable<Boolean> enabled) : this()
        {
            Name = name;
            Id = id;
            IsEnabled = enabled;
        }
    }
}
