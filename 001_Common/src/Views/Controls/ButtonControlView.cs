/*
 * A framed, tappable control that shows an optional icon and optional bold label side by side and
 * runs a bound command when tapped. Bindable properties hold the state, and OnPropertyChanged
 * pushes each change into the private label, image and frame style. The active or inactive look
 * follows IsActive. When IsToogle is set, a tap flips IsActive before the command runs. The
 * default styles and colours are read from Application.Current.Resources when the type is first
 * used, so the application and those resource keys must exist by then.
 */
namespace Common.Views.Controls
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Windows.Input;
  using Xamarin.Forms;
  using FFImageLoading.Forms;

  public class ButtonControlView : Frame
  {
    #region BindableProperties

    public static readonly BindableProperty TextProperty =
      BindableProperty.Create(
        "Text",
        typeof(string),
        typeof(ButtonControlView),
        null,
        BindingMode.TwoWay);

    public string Text
    {
      get => (string)GetValue(TextProperty);
      set => SetValue(TextProperty, value);
    }

    public static readonly BindableProperty IsActiveProperty =
      BindableProperty.Create(
        "IsActive",
        typeof(bool),
        typeof(ButtonControlView),
        false,
        BindingMode.TwoWay);


    public bool IsActive
    {
      get => (bool)GetValue(IsActiveProperty);
      set => SetValue(IsActiveProperty, value);
    }


    public static readonly BindableProperty CommandProperty =
      BindableProperty.Create(
        "Command",
        typeof(ICommand),
        typeof(ButtonControlView),
        null,
        BindingMode.TwoWay);


    public ICommand Command
    {
      get => (ICommand)GetValue(CommandProperty);
      set => SetValue(CommandProperty, value);
    }


    public static readonly BindableProperty CommandParameterProperty =
      BindableProperty.Create(
        "CommandParameter",
        typeof(object),
        typeof(ButtonControlView),
        null,
        BindingMode.TwoWay);


    public object CommandParameter
    {
      get => GetValue(CommandParameterProperty);
      set => SetValue(CommandParameterProperty, value);
    }


    public static readonly BindableProperty ImageSourceProperty =
      BindableProperty.Create(
        "ImageSource",
        typeof(string),
        typeof(ButtonControlView),
        null,
        BindingMode.TwoWay);


    public string ImageSource
    {
      get => (string)GetValue(ImageSourceProperty);
      set => SetValue(ImageSourceProperty, value);
    }


    public static readonly BindableProperty ObjectTagProperty =
      BindableProperty.Create(
        "ObjectTag",
        typeof(object),
        typeof(ButtonControlView),
        null,
        BindingMode.TwoWay);


    public object ObjectTag
    {
      get => GetValue(ObjectTagProperty);
      set => SetValue(ObjectTagProperty, value);
    }

    public static readonly BindableProperty IsToogleProperty =
      BindableProperty.Create(
        "IsToogle",
        typeof(bool),
        typeof(ButtonControlView),
        false,
        BindingMode.TwoWay);

    public bool IsToogle
    {
      get => (bool)GetValue(IsToogleProperty);
      set => SetValue(IsToogleProperty, value);
    }

    /// <summary>
    /// The default comes from the "FrameSelected" application resource and is read once, when the
    /// static field is initialised, not for each instance.
    /// </summary>
    public static readonly BindableProperty StyleActiveProperty =
      BindableProperty.Create(
        "StyleActive",
        typeof(Style),
        typeof(ButtonControlView),
        Application.Current.Resources["FrameSelected"],
        BindingMode.TwoWay);

    public Style StyleActive
    {
      get => (Style)GetValue(StyleActiveProperty);
      set => SetValue(StyleActiveProperty, value);
    }

    public static readonly BindableProperty StyleInactiveProperty =
      BindableProperty.Create(
        "StyleInactive",
        typeof(Style),
        typeof(ButtonControlView),
        Application.Current.Resources["FrameUnselected"],
        BindingMode.TwoWay);

    public Style StyleInactive
    {
      get => (Style)GetValue(StyleInactiveProperty);
      set => SetValue(StyleInactiveProperty, value);
    }

    public static readonly BindableProperty TextColorActiveProperty =
      BindableProperty.Create(
        "TextColorActive",
        typeof(Color),
        typeof(ButtonControlView),
        Application.Current.Resources["White"],
        BindingMode.TwoWay);

    public Color TextColorActive
    {
      get => (Color)GetValue(TextColorActiveProperty);
      set => SetValue(TextColorActiveProperty, value);
    }

    public static readonly BindableProperty TextColorInactiveProperty =
      BindableProperty.Create(
        "TextColorInactive",
        typeof(Color),
        typeof(ButtonControlView),
        Application.Current.Resources["MediumGrayTextColor"],
        BindingMode.TwoWay);

    public Color TextColorInactive
    {
      get => (Color)GetValue(TextColorInactiveProperty);
      set => SetValue(TextColorInactiveProperty, value);
    }

    public static readonly BindableProperty TextSizeProperty =
      BindableProperty.Create(
        "TextSize",
        typeof(double),
        typeof(ButtonControlView),
        15d,
        BindingMode.TwoWay);

    public double TextSize
    {
      get => (double)GetValue(TextSizeProperty);
      set => SetValue(TextSizeProperty, value);
    }

    public static readonly BindableProperty ImageWidthProperty =
      BindableProperty.Create(
        "ImageWidth",
        typeof(double),
        typeof(ButtonControlView),
        20d,
        BindingMode.TwoWay);

    public double ImageWidth
    {
      get => (double)GetValue(ImageWidthProperty);
      set => SetValue(ImageWidthProperty, value);
    }
    #endregion BindableProperties

    Label _label;
    ImageControl _image;
    StackLayout _stackLayout;

    /// <summary>
    /// OnPropertyChanged reacts only to changes, so the constructor applies the inactive style and
    /// colour and the default image width and text size itself, because IsActive starts false.
    /// </summary>
    public ButtonControlView()
    {
      CornerRadius = 0;
      BorderColor = Color.Transparent;
      HasShadow = false;
      Padding = new Thickness(12);
      // This runs before the children exist. Setting Style raises OnPropertyChanged, but the Style
      // name matches no case there, so the child fields are not touched.
      Style = StyleInactive;

      // The label starts hidden. It appears once Text is non-empty. Its FontSize starts at
      // TextSize and follows it when it changes.
      _label = new LabelControl
      {
        IsVisible = false,
        FontSize = TextSize,
        TextColor = TextColorInactive,
        FontAttributes = FontAttributes.Bold
      };

      // The image starts hidden. It appears once ImageSource is non-empty.
      _image = new ImageControl
      {
        IsVisible = false,
        Aspect = Aspect.AspectFit,
        WidthRequest = ImageWidth
      };

      _stackLayout = new StackLayout
      {
        Orientation = StackOrientation.Horizontal,
        HorizontalOptions = LayoutOptions.CenterAndExpand,
        VerticalOptions = LayoutOptions.CenterAndExpand,
        Spacing = 10
      };
      _stackLayout.Children.Add(_image);
      _stackLayout.Children.Add(_label);

      // A tap on any part of the frame, including the padding, reaches Action through this
      // recognizer.
      GestureRecognizers.Add(new TapGestureRecognizer
      {
        Command = new Command(Action)
      });

      Content = _stackLayout;
    }

    /// <summary>
    /// Runs for every property change, including those of the base Frame. Only the names below are
    /// mirrored onto the children. Both looks are picked from IsActive, so changing either the
    /// active or the inactive variant only shows when it matches the current state.
    /// </summary>
    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      base.OnPropertyChanged(propertyName);
      switch (propertyName)
      {
        case nameof(Text):
          _label.Text = Text;
          // Null or "" hides the label, so an icon-only button shows just the image.
          _label.IsVisible = !string.IsNullOrEmpty(Text);
          break;

        case nameof(IsActive):
          _label.TextColor = IsActive ? TextColorActive : TextColorInactive;
          Style = IsActive ? StyleActive : StyleInactive;
          break;

        case nameof(ImageSource):
          // The string is converted implicitly to an Xamarin.Forms ImageSource before CachedImage
          // loads it.
          _image.Source = ImageSource;
          _image.IsVisible = !string.IsNullOrEmpty(ImageSource);
          break;

        case nameof(StyleActive):
        case nameof(StyleInactive):
          Style = IsActive ? StyleActive : StyleInactive;
          break;

        case nameof(TextColorActive):
        case nameof(TextColorInactive):
          _label.TextColor = IsActive ? TextColorActive : TextColorInactive;
          break;

        case nameof(TextSize):
          _label.FontSize = TextSize;
          break;

        case nameof(ImageWidth):
          // Guards against the image child not having been built yet.
          if (_image != null)
          {
            _image.WidthRequest = ImageWidth;
          }
          break;
      }
    }

    /// <summary>
    /// The toggle happens before the command runs. For example, with IsToogle true and IsActive
    /// false, a tap sets IsActive to true, which switches the style to StyleActive and the text
    /// colour to TextColorActive. Only then does Command.Execute receive CommandParameter. With no
    /// command bound, the toggle still happens.
    /// </summary>
    void Action()
    {
      if (IsToogle)
      {
        IsActive = !IsActive;
      }
      Command?.Execute(CommandParameter);
    }

    /// <summary>
    /// An empty subclass of FFImageLoading's CachedImage, used as the icon view.
    /// </summary>
    internal class ImageControl : CachedImage
    {

    }

    /// <summary>
    /// An empty subclass of Label, used as the caption view.
    /// </summary>
    internal class LabelControl : Label
    {

    }
  }
}
