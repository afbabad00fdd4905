/*
 * Holds the bindable commands for a press-and-hold gesture: down, up, cancel and move, plus one
 * shared command parameter and a count of affected child controls. As an Element that implements
 * IGestureRecognizer, it can be added to a view's GestureRecognizers and have its commands bound
 * in XAML. No code here invokes the commands; this type only stores them for whatever reads them.
 */
#nullable disable

using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace Common.GestureRecognizers
{
    public class AllGestureRecognizer : Element, IGestureRecognizer, INotifyPropertyChanged
    {
        /// <summary>
        /// The default is null, so any command left unset stays null and has to be checked before
        /// it is used.
        /// </summary>
        public static readonly BindableProperty TapHoldDownCommandProperty = BindableProperty.Create("TapHoldDownCommand", typeof(ICommand), typeof(AllGestureRecognizer), default(ICommand));
        public ICommand TapHoldDownCommand
        {
            get { return (ICommand)GetValue(TapHoldDownCommandProperty); }
            set { SetValue(TapHoldDownCommandProperty, value); }
        }

        public static readonly BindableProperty TapHoldUpCommandProperty = BindableProperty.Create("TapHoldUpCommand", typeof(ICommand), typeof(AllGestureRecognizer), default(ICommand));
        public ICommand TapHoldUpCommand
        {
            get { return (ICommand)GetValue(TapHoldUpCommandProperty); }
            set { SetValue(TapHoldUpCommandProperty, value); }
        }

        public static readonly BindableProperty TapHoldCancelCommandProperty = BindableProperty.Create("TapHoldCancelCommand", typeof(ICommand), typeof(AllGestureRecognizer), default(ICommand));
        public ICommand TapHoldCancelCommand
        {
            get { return (ICommand)GetValue(TapHoldCancelCommandProperty); }
            set { SetValue(TapHoldCancelCommandProperty, value); }
        }

        public static readonly BindableProperty TapHoldMoveCommandProperty = BindableProperty.Create("TapHoldMoveCommand", typeof(ICommand), typeof(AllGestureRecognizer), default(ICommand));
        public ICommand TapHoldMoveCommand
        {
            get { return (ICommand)GetValue(TapHoldMoveCommandProperty); }
            set { SetValue(TapHoldMoveCommandProperty, value); }
        }

        /// <summary>
        /// This property binds TwoWay by default, so a value set on the recognizer is written back
        /// to the bound source.
        /// </summary>
        public static readonly BindableProperty TapHoldCommandParameterProperty = BindableProperty.Create("TapHoldCommandParameter", typeof(object), typeof(AllGestureRecognizer), null, BindingMode.TwoWay);
        public object TapHoldCommandParameter
        {
            get { return GetValue(TapHoldCommandParameterProperty); }
            set { SetValue(TapHoldCommandParameterProperty, value); }
        }

        /// <summary>
        /// This is a plain property rather than a bindable one, so it takes literal values but
        /// cannot be the target of a binding; it defaults to 1.
        /// </summary>
        public int ChildControlsAffected { get; set; } = 1;
    }
}
