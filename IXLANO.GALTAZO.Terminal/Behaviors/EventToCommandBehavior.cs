/*
 * Connects any event of an element to an ICommand by reflection. On attach, the behavior copies
 * the element's BindingContext and follows its changes, so a bound Command resolves against the
 * element's view model. It then looks up the event by name and subscribes a delegate built over
 * OnEvent. On detach, the handler and the context subscription are removed again. EventName is
 * read only during attach, so later changes to it have no effect.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Behaviors
{
    /// <summary>
    /// Runs Command when the attached element raises the event named by EventName (e.g. an
    /// Entry's Unfocused runs its ValidateCommand). The behavior takes the element's
    /// BindingContext, so Command can be bound to the element's view model.
    /// </summary>
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        private VisualElement m_AssociatedObject;
        private EventInfo m_EventInfo;
        private Delegate m_EventHandler;

        /// <summary>
        /// Name of a public event of the element; it must be set before the behavior is attached.
        /// </summary>
        public string EventName { get; set; }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            m_AssociatedObject = bindable;
            // Behaviors do not inherit the element's BindingContext, so without this copy a bound
            // Command would stay null.
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnBindingContextChanged;
            RegisterEvent();
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            DeregisterEvent();
            bindable.BindingContextChanged -= OnBindingContextChanged;
            m_AssociatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = m_AssociatedObject.BindingContext;
        }

        private void RegisterEvent()
        {
            // With a blank EventName the behavior attaches without subscribing, and OnEvent never
            // runs.
            if (string.IsNullOrWhiteSpace(EventName))
            {
                return;
            }

            m_EventInfo = m_AssociatedObject.GetType().GetRuntimeEvent(EventName);
            if (m_EventInfo == null)
            {
                throw new ArgumentException($"EventToCommandBehavior: cannot register the '{EventName}' event.");
            }

            MethodInfo onEvent = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));
            // The delegate binds to any event whose arguments are a reference type, since OnEvent
            // takes them as object, e.g. EventHandler<FocusEventArgs>.
            m_EventHandler = onEvent.CreateDelegate(m_EventInfo.EventHandlerType, this);
            m_EventInfo.AddEventHandler(m_AssociatedObject, m_EventHandler);
        }

        private void DeregisterEvent()
        {
            // A blank EventName left both fields null at attach, so detaching must tolerate that.
            if (m_EventInfo == null || m_EventHandler == null)
            {
                return;
            }

            m_EventInfo.RemoveEventHandler(m_AssociatedObject, m_EventHandler);
            m_EventInfo = null;
            m_EventHandler = null;
        }

        private void OnEvent(object sender, object eventArgs)
        {
            // The event arguments are discarded; both CanExecute and Execute receive null as their
            // parameter.
            if (Command != null && Command.CanExecute(null))
            {
                Command.Execute(null);
            }
        }
    }
}
