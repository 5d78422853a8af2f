/*
 * Stand-in for the System.Windows.Interactivity assembly, which no package registry here serves.
 * It holds only what Calbelia's EventToCommand uses: the element the action is attached to
 * (AssociatedObject) and the Invoke that a trigger runs. Nothing in this program attaches or fires
 * one.
 */
namespace System.Windows.Interactivity
{
    public abstract class TriggerAction<T> : DependencyObject where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        protected abstract void Invoke(object parameter);
    }
}
