/*
 * A trigger action that runs Command with CommandParameter when its trigger fires, so an event
 * declared in XAML can drive a command. The event's own argument is discarded. A routed command is
 * checked and run with the attached element as its target, so routing starts there, and any other
 * command is called directly. Both paths skip Execute when CanExecute returns false.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Calbelia.Windows.Interactivity
{
    public class EventToCommand : TriggerAction<FrameworkElement>
    {


        #region Fields

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(EventToCommand), new UIPropertyMetadata(null));


        /// <summary>
        /// Passed to the command as it is, and null when unset.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(EventToCommand), new UIPropertyMetadata(null));

        #endregion

        #region Methods

        protected override void Invoke(object parameter)
        {
            // With no command bound, the trigger does nothing.
            if (Command == null)
                return;

            var routedCommand = Command as RoutedCommand;
            if (routedCommand != null)
            {
                if (routedCommand.CanExecute(CommandParameter, AssociatedObject))
                    routedCommand.Execute(CommandParameter, AssociatedObject);
            }
            else
            {
                if (Command.CanExecute(CommandParameter))
                    Command.Execute(CommandParameter);
            }
        }

        #endregion

        #region Properties

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }


        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        #endregion


    }
}
