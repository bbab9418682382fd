/*
 * Lets XAML turn element events into ICommand calls. Attached properties name the event, either as
 * a RoutedEvent or as a public CLR event name, along with the command, its parameter and filtering
 * options. The change callbacks subscribe an EventHooker, which reads the options back from its
 * source on every raise and calls Execute. CommandBindings instead takes an array of
 * CommandBinding elements, each carrying its own event and options, and binds their DataContext to
 * the host element's. Only the event properties trigger subscription, so the other options can be
 * set in any order.
 */
namespace BririTor.Common.Extension
{
    using System;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Input;

    /// <summary>
    /// Keeps no state of its own; each subscription's state lives in the EventHooker that its
    /// handler delegate is bound to.
    /// </summary>
    public static class CommandBehavior
    {
        #region Fields

        /// <summary>
        /// SourceType dependency property.
        /// </summary>
        public static readonly DependencyProperty SourceTypeProperty =
            DependencyProperty.RegisterAttached(
                "SourceType",
                typeof(Type),
                typeof(CommandBehavior),
                new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Command dependency property.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached(
                "Command",
                typeof(ICommand),
                typeof(CommandBehavior),
                new FrameworkPropertyMetadata((ICommand)null));

        /// <summary>
        /// CommandParameter dependency property.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.RegisterAttached(
                "CommandParameter",
                typeof(object),
                typeof(CommandBehavior),
                new UIPropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// RoutedEvent dependency property.
        /// </summary>
        public static readonly DependencyProperty RoutedEventProperty =
            DependencyProperty.RegisterAttached(
                "RoutedEvent",
                typeof(RoutedEvent),
                typeof(CommandBehavior),
                new FrameworkPropertyMetadata(OnRoutedEventChanged));

        /// <summary>
        /// EventName dependency property.
        /// </summary>
        public static readonly DependencyProperty EventNameProperty =
            DependencyProperty.RegisterAttached(
                "EventName",
                typeof(string),
                typeof(CommandBehavior),
                new FrameworkPropertyMetadata(OnEventNameChanged));

        /// <summary>
        /// UseArgumentAsParameter dependency property.
        /// </summary>
        public static readonly DependencyProperty UseArgumentAsParameterProperty =
            DependencyProperty.RegisterAttached(
                "UseArgumentAsParameter",
                typeof(bool),
                typeof(CommandBehavior),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// CommandBindings dependency property.
        /// </summary>
        public static readonly DependencyProperty CommandBindingsProperty =
            DependencyProperty.RegisterAttached(
                "CommandBindings",
                typeof(CommandBinding[]),
                typeof(CommandBehavior),
                new FrameworkPropertyMetadata(OnCommandBindingsChanged));

        #endregion
        #region Static Methods

        /// <summary>
        /// Get SourceType.
        /// </summary>
        public static Type GetSourceType(DependencyObject obj)
        {
            return (Type)obj.GetValue(SourceTypeProperty);
        }

        /// <summary>
        /// Set SourceType.
        /// </summary>
        public static void SetSourceType(DependencyObject obj, Type value)
        {
            obj.SetValue(SourceTypeProperty, value);
        }

        /// <summary>
        /// Get Command.
        /// </summary>
        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        /// <summary>
        /// Set Command.
        /// </summary>
        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Get CommandParameter.
        /// </summary>
        public static object GetCommandParameter(DependencyObject obj)
        {
            return obj.GetValue(CommandParameterProperty);
        }

        /// <summary>
        /// Set CommandParameter.
        /// </summary>
        public static void SetCommandParameter(DependencyObject obj, object value)
        {
            obj.SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// Get RoutedEvent.
        /// </summary>
        public static RoutedEvent GetRoutedEvent(DependencyObject obj)
        {
            return (RoutedEvent)obj.GetValue(RoutedEventProperty);
        }

        /// <summary>
        /// Set RoutedEvent.
        /// </summary>
        public static void SetRoutedEvent(DependencyObject obj, RoutedEvent value)
        {
            obj.SetValue(RoutedEventProperty, value);
        }

        /// <summary>
        /// Get EventName.
        /// </summary>
        public static string GetEventName(DependencyObject obj)
        {
            return (string)obj.GetValue(EventNameProperty);
        }

        /// <summary>
        /// Set EventName.
        /// </summary>
        public static void SetEventName(DependencyObject obj, string value)
        {
            obj.SetValue(EventNameProperty, value);
        }

        /// <summary>
        /// Get UseArgumentAsParameter.
        /// </summary>
        public static bool GetUseArgumentAsParameter(DependencyObject obj)
        {
            // The registered default of false means an element with nothing set yields false,
            // never a null to unbox.
            return (bool)obj.GetValue(UseArgumentAsParameterProperty);
        }

        /// <summary>
        /// Set UseArgumentAsParameter.
        /// </summary>
        public static void SetUseArgumentAsParameter(DependencyObject obj, bool value)
        {
            obj.SetValue(UseArgumentAsParameterProperty, value);
        }

        /// <summary>
        /// Get CommandBindings.
        /// </summary>
        public static CommandBinding[] GetCommandBindings(DependencyObject obj)
        {
            return (CommandBinding[])obj.GetValue(CommandBindingsProperty);
        }

        /// <summary>
        /// Set CommandBindings.
        /// </summary>
        public static void SetCommandBindings(DependencyObject obj, CommandBinding[] value)
        {
            obj.SetValue(CommandBindingsProperty, value);
        }

        /// <summary>
        /// Hooks up the event that will forward to the command.
        /// </summary>
        private static void OnRoutedEventChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // Only a non-null RoutedEvent set on a UIElement gets a handler; clearing the property
            // or setting it on a non-UIElement adds nothing.
            RoutedEvent newEvent = e.NewValue as RoutedEvent;
            if (newEvent != null)
            {
                if (source is UIElement)
                {
                    // The hooker keeps the element as EventSource, so at raise time it reads
                    // Command, CommandParameter, UseArgumentAsParameter and SourceType from that
                    // element's attached properties.
                    var hooker = new EventHooker { EventSource = source };
                    ((UIElement)source).AddHandler(newEvent, hooker.GetEventHandler(newEvent));
                }
            }
        }

        /// <summary>
        /// Hooks up the event that will forward to the command.
        /// </summary>
        private static void OnEventNameChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            string newEventName = e.NewValue as string;
            if (!string.IsNullOrEmpty(newEventName))
            {
                var hooker = new EventHooker { EventSource = source };
                // The name is matched only against public instance events of the element's runtime
                // type. A name with no match is ignored, and no handler is added.
                EventInfo eventInfo = source.GetType().GetEvent(newEventName, BindingFlags.Instance | BindingFlags.Public);
                if (eventInfo != null)
                {
                    // AddEventHandler needs a delegate of the event's exact handler type, which
                    // GetEventHandler builds from EventHandlerType.
                    eventInfo.AddEventHandler(source, hooker.GetEventHandler(eventInfo));
                }
            }
        }

        /// <summary>
        /// Hooks up the event that will forward to the command.
        /// </summary>
        private static void OnCommandBindingsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var element = sender as FrameworkElement;
            // Each binding in the array is wired on its own. Its DataContext follows the host, an
            // ElementName parameter binding is re-targeted, and its RoutedEvent gets a handler on
            // the host.
            foreach (CommandBinding commandBinding in e.NewValue as CommandBinding[])
            {
                // The CommandBinding objects sit in a property array rather than among the host's
                // children, so their DataContext is bound to the host's. This lets a Command
                // binding such as {Binding SaveCommand} resolve against the host's data context.
                var binding = new Binding("DataContext") { Source = element };
                commandBinding.Source = element;
                commandBinding.SetBinding(FrameworkElement.DataContextProperty, binding);
                
                // An ElementName in the parameter binding is resolved here from the host element.
                // A new binding with the same path and the found element as explicit Source
                // replaces it. For example, {Binding ElementName=list, Path=SelectedItem} becomes
                // a binding to SelectedItem with Source set to the element named list.
                var commandParameterBinding = BindingOperations.GetBinding(commandBinding, CommandBinding.CommandParameterProperty);
                if (commandParameterBinding != null && !string.IsNullOrEmpty(commandParameterBinding.ElementName))
                {
                    // With no Path on the original binding, the new binding has none either and
                    // binds to the named element itself.
                    var parameterBinding = new Binding(commandParameterBinding.Path != null ? commandParameterBinding.Path.Path : null);
                    // GetElementSource returns null when the name is found neither in the host's
                    // scope nor in its UserControl ancestor's.
                    parameterBinding.Source = GetElementSource(element, commandParameterBinding.ElementName);
                    commandBinding.SetBinding(
                        CommandBinding.CommandParameterProperty, 
                        parameterBinding);
                }

                RoutedEvent newEvent = commandBinding.RoutedEvent;
                if (newEvent != null)
                {
                    // Here EventSource is the CommandBinding, so OnEventRaised reads the options
                    // from its own properties rather than from the host's attached ones.
                    var hooker = new EventHooker { EventSource = commandBinding };
                    // The handler goes on the host, so the event fires when raised on the host or
                    // when routed through it from a child. This AddHandler overload skips events
                    // already marked handled.
                    element.AddHandler(newEvent, hooker.GetEventHandler(newEvent));
                }
            }
        }

        /// <summary>
        /// Looks the name up first in the element's own name scope, then in that of its nearest
        /// UserControl ancestor, and returns null when neither has it.
        /// </summary>
        private static object GetElementSource(FrameworkElement element, string elementName)
        {
            object elementSource = element.FindName(elementName);
            if (elementSource == null)
            {
                // FindParent never returns its starting element, so an element that is itself a
                // UserControl still searches upward.
                var elementParent = DependencyObjectExtension.FindParent(element, typeof(System.Windows.Controls.UserControl));
                return elementParent != null ? ((System.Windows.Controls.UserControl)elementParent).FindName(elementName) : null;
            }

            return elementSource;        
        }

        #endregion Static Methods

        #region Nested Types

        /// <summary>
        /// Each subscription gets its own hooker, which is the target of the handler delegate, so
        /// every subscription carries its own EventSource.
        /// </summary>
        private sealed class EventHooker
        {
            public DependencyObject EventSource { get; set; }

            public Delegate GetEventHandler(RoutedEvent routedEvent)
            {
                if (routedEvent == null)
                {
                    throw new ArgumentNullException("routedEvent");
                }

                // CreateDelegate binds OnEventRaised(object, EventArgs) to the event's handler
                // type. This works because delegate binding accepts handler parameters that are
                // base types of the event's, as with RoutedEventHandler or
                // MouseButtonEventHandler.
                return Delegate.CreateDelegate(
                    routedEvent.HandlerType,
                    this,
                    GetType().GetMethod("OnEventRaised", BindingFlags.Instance | BindingFlags.NonPublic));
            }

            public Delegate GetEventHandler(EventInfo eventInfo)
            {
                if (eventInfo == null)
                {
                    throw new ArgumentNullException("eventInfo");
                }

                if (eventInfo.EventHandlerType == null)
                {
                    throw new ArgumentException("EventHandlerType is null");
                }

                // For a CLR event whose delegate does not take two parameters compatible with
                // object and EventArgs, CreateDelegate throws, and the exception surfaces when
                // EventName is set.
                return Delegate.CreateDelegate(
                    eventInfo.EventHandlerType,
                    this,
                    GetType().GetMethod("OnEventRaised", BindingFlags.Instance | BindingFlags.NonPublic));
            }

            /// <summary>
            /// Options are read at raise time, so later changes to Command or CommandParameter take
            /// effect without resubscribing.
            /// </summary>
            private void OnEventRaised(object sender, EventArgs e)
            {
                bool commandShouldExecute = true;
                Type sourceType = null;

                ICommand command;
                object commandParameter;
                bool useArgumentAsCommandParameter;

                // A CommandBinding source exposes its options as its own dependency properties;
                // any other source supplies them through the attached properties set on it.
                if (this.EventSource is CommandBinding)
                {
                    CommandBinding cb = this.EventSource as CommandBinding;
                    command = cb.Command;
                    commandParameter = cb.CommandParameter;
                    useArgumentAsCommandParameter = cb.UseArgumentAsParameter;
                    sourceType = cb.SourceType;
                }
                else
                {
                    command = (ICommand)this.EventSource.GetValue(CommandProperty);
                    commandParameter = this.EventSource.GetValue(CommandParameterProperty);
                    useArgumentAsCommandParameter = (bool)this.EventSource.GetValue(UseArgumentAsParameterProperty);


                   sourceType = (Type)this.EventSource.GetValue(SourceTypeProperty);
                }

                // With SourceType set, the command runs only when the event's OriginalSource has
                // an ancestor of that type, not counting itself. For example, SourceType
                // ListBoxItem on a ListBox fires for a click inside an item but not for a click on
                // the empty area below the items.
                if (null != sourceType)
                {
                    // SourceType filtering requires RoutedEventArgs whose OriginalSource is a
                    // DependencyObject.
                    DependencyObject target = (e as RoutedEventArgs).OriginalSource as DependencyObject;
                    DependencyObject actual = target.FindParent(sourceType);
                    commandShouldExecute = (actual != null);
                }

                // CanExecute is not queried; only a null command or a failed SourceType check
                // stops execution.
                if (command != null && commandShouldExecute)
                {
                    // When set, the event args object itself becomes the parameter, and
                    // CommandParameter is ignored.
                    if (useArgumentAsCommandParameter)
                    {
                        command.Execute(e);
                    }
                    else
                    {
                        command.Execute(commandParameter);
                    }
                }
            }
        }

        #endregion Nested Types
    }

    /// <summary>
    /// Derives from FrameworkElement so its properties can take data bindings and a DataContext.
    /// Each instance pairs one routed event with a command and the same options as
    /// CommandBehavior's attached properties, for use inside the CommandBindings array.
    /// </summary>
    public class CommandBinding : FrameworkElement
    {
        #region Fields

        /// <summary>
        /// SourceType dependency property.
        /// </summary>
        public static readonly DependencyProperty SourceTypeProperty =
            DependencyProperty.RegisterAttached(
                "SourceType",
                typeof(Type),
                typeof(CommandBinding),
                new PropertyMetadata());

        /// <summary>
        /// Command dependency property.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(
                "Command",
                typeof(ICommand),
                typeof(CommandBinding),
                new PropertyMetadata());

        /// <summary>
        /// CommandParameter dependency property.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(
                "CommandParameter",
                typeof(object),
                typeof(CommandBinding),
                new PropertyMetadata());

        /// <summary>
        /// RoutedEvent dependency property.
        /// </summary>
        public static readonly DependencyProperty RoutedEventProperty =
            DependencyProperty.Register(
                "RoutedEvent",
                typeof(RoutedEvent),
                typeof(CommandBinding),
                new PropertyMetadata());

        /// <summary>
        /// UseArgumentAsParameter dependency property.
        /// </summary>
        public static readonly DependencyProperty UseArgumentAsParameterProperty =
            DependencyProperty.Register(
                "UseArgumentAsParameter",
                typeof(bool),
                typeof(CommandBinding),
                new PropertyMetadata(false));
        #endregion
        #region Properties

        /// <summary>
        /// Get/set SourceType.
        /// </summary>
        public Type SourceType
        {
            get { return (Type)GetValue(SourceTypeProperty); }
            set { SetValue(SourceTypeProperty, value); }
        }

        /// <summary>
        /// Get/set Command.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Get/set CommandParameter.
        /// </summary>
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// Get/set RoutedEvent.
        /// </summary>
        public RoutedEvent RoutedEvent
        {
            get { return (RoutedEvent)GetValue(RoutedEventProperty); }
            set { SetValue(RoutedEventProperty, value); }
        }

        /// <summary>
        /// Get/set UseArgumentAsParameter.
        /// </summary>
        public bool UseArgumentAsParameter
        {
            get { return (bool)GetValue(UseArgumentAsParameterProperty); }
            set { SetValue(UseArgumentAsParameterProperty, value); }
        }

        /// <summary>
        /// Set to the host element by OnCommandBindingsChanged.
        /// </summary>
        internal object Source { get; set; }

        #endregion
    }
}
