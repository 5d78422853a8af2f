/*
 * Stand-in for the System.Windows.Interactivity assembly, which no package registry here serves.
 * It holds only what Calbelia's EventToCommand uses: a trigger action that is attached to one
 * element (AssociatedObject) and whose Invoke runs each time its trigger fires.
 */
namespace System.Windows.Interactivity
{
    public abstract class TriggerAction<T> : DependencyObject where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        public void Attach(T associatedObject)
        {
            AssociatedObject = associatedObject;
        }

        public void Detach()
        {
            AssociatedObject = null;
        }

        /// <summary>
        /// Called by the trigger when it fires; an action that is not attached does nothing.
        /// </summary>
        public void Fire(object parameter)
        {
            if (AssociatedObject != null)
            {
                Invoke(parameter);
            }
        }

        protected abstract void Invoke(object parameter);
    }
}
