/*
 * A modal message box with a caller-chosen button set, an icon and an optional "don't show again"
 * checkbox or guidance link, shown by the static Show overloads. Each overload builds a new
 * window, sets its properties, blocks in ShowDialog, then reads Result. The property setters write
 * straight into the XAML controls, so set order matters: the Message setter sizes the window from
 * the checkbox visibility already set. The button click handlers and the Closing handler together
 * decide the returned MessageBoxResult. Clicking Yes/OK can also write the checkbox state back to
 * MainWindow.Settings.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using MahApps.Metro.Controls;

using caDiy3D.Properties;
namespace caDiy3D
{
  /// <summary>
  /// CustomMessageBox.xaml の相互作用ロジック
  /// </summary>
  public partial class CustomMessageBox : MetroWindow
  {
    /// <summary>
    /// Backing fields for the properties below; each setter also updates the matching controls.
    /// </summary>
    private String m_Message;
    private String m_URL;
    private MessageBoxButton m_ButtonType;
    private MessageBoxImage m_ButtonImage;
    private MessageBoxResult m_Result;
    private MessageBoxButton m_ButtonIsDefault;
    private MessageBoxButton m_ButtonIsCancel;
    /// <summary>
    /// Both checkbox flags start collapsed, so the Message setter uses the shorter height unless an
    /// overload turns one on first.
    /// </summary>
    private Visibility m_DeleteMessageConfirmation = Visibility.Collapsed;
    private Visibility m_GuidanceMessageConfirmation = Visibility.Collapsed;

    public static MessageBoxResult Show(Window owner, String messageBoxText)
      {
        return Show(owner, messageBoxText, String.Empty);
      }

      public static MessageBoxResult Show(Window owner, String messageBoxText, String caption)
      {
        return Show(owner, messageBoxText, caption, MessageBoxButton.OK);
      }

    public static MessageBoxResult Show(Window owner, String messageBoxText, String caption, MessageBoxButton button)
    {
      CustomMessageBox oMsgBox = new CustomMessageBox();
      // Window.GetWindow resolves the window that hosts the passed owner, and centring on that
      // owner relies on it being set here.
      oMsgBox.Owner = Window.GetWindow(owner);
      oMsgBox.Title = caption;
      oMsgBox.Message = messageBoxText;
      oMsgBox.ButtonImage = MessageBoxImage.None;
      oMsgBox.ButtonType = button;
      // The same button enum drives the visible buttons, the Enter button and the Esc button.
      oMsgBox.ButtonIsDefault = button;
      oMsgBox.ButtonIsCancel = button;
      oMsgBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
      oMsgBox.ShowDialog();
      return oMsgBox.Result;
    }

    public static MessageBoxResult Show(Window owner, String messageBoxText, String caption, MessageBoxButton button, MessageBoxImage image)
    {
      CustomMessageBox oMsgBox = new CustomMessageBox();
      oMsgBox.Owner = Window.GetWindow(owner);
      oMsgBox.Title = caption;

      oMsgBox.Message = messageBoxText;
      oMsgBox.ButtonImage = image;
      oMsgBox.ButtonType = button;
      oMsgBox.ButtonIsDefault = button;
      oMsgBox.ButtonIsCancel = button;
      oMsgBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
      oMsgBox.ShowDialog();
      return oMsgBox.Result;
    }

    public static MessageBoxResult Show(Window owner, String messageBoxText, String caption, MessageBoxButton button, MessageBoxImage image, Visibility DelConfirm_visible)
    {
      CustomMessageBox oMsgBox = new CustomMessageBox();
      oMsgBox.Owner = Window.GetWindow(owner);
      oMsgBox.Title = caption;
      // DelConfirm_visible is not read; this overload always shows the delete checkbox. It is set
      // before Message so the height includes the checkbox row.
      oMsgBox.DeleteMessageConfirmation = Visibility.Visible;
      oMsgBox.GuidanceMessageConfirmation = Visibility.Collapsed;
      oMsgBox.Message = messageBoxText;
      oMsgBox.ButtonImage = image;
      oMsgBox.ButtonType = button;
      oMsgBox.ButtonIsDefault = button;
      oMsgBox.ButtonIsCancel = button;
      oMsgBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
      oMsgBox.ShowDialog();
      return oMsgBox.Result;
    }

    public static MessageBoxResult Show(Window owner, String messageBoxText, String caption, MessageBoxButton button, MessageBoxImage image, String guidanceURL)
    {
      CustomMessageBox oMsgBox = new CustomMessageBox();
      oMsgBox.Owner = Window.GetWindow(owner);
      oMsgBox.Title = caption;
      // Shows the guidance checkbox instead of the delete one. Message is set before URL, and the
      // URL setter unhides TextURL.
      oMsgBox.DeleteMessageConfirmation = Visibility.Collapsed;
      oMsgBox.GuidanceMessageConfirmation = Visibility.Visible;
      oMsgBox.Message = messageBoxText;
      oMsgBox.URL = guidanceURL;
      oMsgBox.ButtonImage = image;
      oMsgBox.ButtonType = button;
      oMsgBox.ButtonIsDefault = button;
      oMsgBox.ButtonIsCancel = button;
      oMsgBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
      oMsgBox.ShowDialog();
      return oMsgBox.Result;
    }

    /// <summary>
    /// This overload sets no Owner and returns nothing, so the caller cannot see which button was
    /// pressed.
    /// </summary>
    public static void Show(String messageBoxText, String caption, MessageBoxButton button, MessageBoxImage image)
    {
      CustomMessageBox oMsgBox = new CustomMessageBox();
      oMsgBox.Title = caption;
      oMsgBox.Message = messageBoxText;
      oMsgBox.ButtonImage = image;
      oMsgBox.ButtonType = button;
      oMsgBox.ButtonIsDefault = button;
      oMsgBox.ButtonIsCancel = button;
      oMsgBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
      oMsgBox.ShowDialog();
    }

    public static MessageBoxResult Show(System.Windows.Window owner, String messageBoxText, String caption, String BtnCancelText, String BtnNoText, String BtnYesText)
    {
      CustomMessageBox oMsgBox = new CustomMessageBox();
      oMsgBox.Owner = Window.GetWindow(owner);
      oMsgBox.Title = caption;
      oMsgBox.Message = messageBoxText;
      // YesNoCancel matches no case in ButtonType, so all three buttons keep their XAML state. The
      // custom texts below then replace their captions.
      oMsgBox.ButtonType = MessageBoxButton.YesNoCancel;
      oMsgBox.ButtonIsDefault = MessageBoxButton.YesNoCancel;
      oMsgBox.ButtonIsCancel = MessageBoxButton.YesNoCancel;
      oMsgBox.ButtonImage = MessageBoxImage.Question;
      oMsgBox.ButtonCancelText = BtnCancelText;
      oMsgBox.ButtonNoText = BtnNoText;
      oMsgBox.ButtonYesText = BtnYesText;
      oMsgBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
      oMsgBox.ShowDialog();
      return oMsgBox.Result;
    }

    public CustomMessageBox()
    {
      InitializeComponent();
      // Cancel is the result until a button or the Closing handler sets another.
      m_Result = MessageBoxResult.Cancel;
    }

    public String Message
    {
      get { return m_Message; }
      set
      {
        m_Message = value;
        TextMessage.Text = m_Message;
        // Measures the text in the TextBlock's own typeface and font size to size the window to
        // fit. For a 300×40 measurement, Width is 340 and Height is 40+40+60+30 = 170. With a
        // checkbox visible, Height becomes 40+36+60+30+45 = 211.
        Typeface face = _2xUtility.GetTypeface(TextMessage);
        Size size = _2xUtility.MeasureString(TextMessage.Text, TextMessage.FontSize, face);

        Width = size.Width + 40;
        Height = size.Height + 40 + 60 + 30;
        // Only the flags' current values are read here, so showing a checkbox after Message is set
        // does not resize the window.
        if (DeleteMessageConfirmation == Visibility.Visible || GuidanceMessageConfirmation == Visibility.Visible)
        {
          Height = size.Height + 36 + 60 + 30 + 45;
        }
      }
    }

    public String URL
    {
      get { return m_URL; }
      set
      {
        m_URL = value;
        // Setting any URL, even an empty one, makes the link text visible.
        TextURL.Visibility = Visibility.Visible;
        TextURL.Text = m_URL;
      }
    }

    public Visibility DeleteMessageConfirmation
    {
      get { return m_DeleteMessageConfirmation; }
      set
      {
        m_DeleteMessageConfirmation = value;
        chkboxDeleteMessageConf.Visibility = m_DeleteMessageConfirmation;
      }
    }

    public Visibility GuidanceMessageConfirmation
    {
      get { return m_GuidanceMessageConfirmation; }
      set
      {
        m_GuidanceMessageConfirmation = value;
        chkboxGuidanceMessageConf.Visibility = m_GuidanceMessageConfirmation;
      }
    }
    public MessageBoxButton ButtonType
    {
      get { return m_ButtonType; }
      set
      {
        m_ButtonType = value;
        // Only OK, OKCancel and YesNo are handled. YesNoCancel leaves the XAML visibility and
        // captions untouched. ButtonYes doubles as the OK button, and YesNo takes its captions
        // from localized resources.
        switch (m_ButtonType)
        {
          case MessageBoxButton.OK:
            ButtonCancel.Visibility = Visibility.Collapsed;
            ButtonNo.Visibility = Visibility.Collapsed;
            ButtonYes.Content = "OK";
            break;
          case MessageBoxButton.OKCancel:
            ButtonNo.Visibility = Visibility.Collapsed;
            ButtonYes.Content = "OK";
            break;
          case MessageBoxButton.YesNo:
            ButtonCancel.Visibility = Visibility.Collapsed;
            ButtonNo.Content = Properties.Resources.CustomMessageBox_0001;
            ButtonYes.Content = Properties.Resources.CustomMessageBox_0002;
            break;
        }
      }
    }

    public MessageBoxImage ButtonImage
    {
      get { return m_ButtonImage; }
      set
      {
        m_ButtonImage = value;
        // All icons are hidden first, so only one is visible at a time. Error, Stop and Hand share
        // one enum value, as do Warning/Exclamation and Information/Asterisk. None and any other
        // value leave every icon hidden.
        iconAlert.Visibility = Visibility.Collapsed;
        iconError.Visibility = Visibility.Collapsed;
        iconInfo.Visibility = Visibility.Collapsed;
        iconQuestion.Visibility = Visibility.Collapsed;
        switch (m_ButtonImage)
        {
          case MessageBoxImage.Exclamation:
            iconAlert.Visibility = Visibility.Visible;
            break;
          case MessageBoxImage.Hand:
            iconError.Visibility = Visibility.Visible;
            break;
          case MessageBoxImage.Asterisk:
            iconInfo.Visibility = Visibility.Visible;
            break;
          case MessageBoxImage.Question:
            iconQuestion.Visibility = Visibility.Visible;
            break;
        }
      }
    }

    public MessageBoxResult Result
    {
      get { return m_Result; }
    }




    /// <summary>
    /// These are write-only and go straight to the button captions. They must be set after
    /// ButtonType, which would otherwise overwrite them for OK and YesNo.
    /// </summary>
    public string ButtonCancelText
    {
      set { ButtonCancel.Content = value; }
    }

    public string ButtonNoText
    {
      set { ButtonNo.Content = value; }
    }

    public string ButtonYesText
    {
      set { ButtonYes.Content = value; }
    }



    private void ButtonCancel_Click(object sender, RoutedEventArgs e)
    {
      m_Result = MessageBoxResult.Cancel;
      // Setting DialogResult on a window opened with ShowDialog closes it. Closing then sees a
      // non-null DialogResult and keeps the result set here.
      this.DialogResult = false;
    }

    private void ButtonNo_Click(object sender, RoutedEventArgs e)
    {
      m_Result = MessageBoxResult.No;
      this.DialogResult = false;
    }

    private void ButttonYes_Clicked(object sender, RoutedEventArgs e)
    {
      // ButtonYes stands for OK when the button set is OK or OKCancel, so the result depends on
      // m_ButtonType.
      if ((m_ButtonType == MessageBoxButton.OK) || (m_ButtonType == MessageBoxButton.OKCancel))
        m_Result = MessageBoxResult.OK;
      else
        m_Result = MessageBoxResult.Yes;

      // A checked box means the message should not appear again, so the stored setting is its
      // negation. Settings are written only on this button, not on No, Cancel or closing the
      // window.
      if (chkboxDeleteMessageConf.Visibility == Visibility.Visible)
      {
        MainWindow.Settings.ShowDeleteMessageBox = !(bool)chkboxDeleteMessageConf.IsChecked;
      }

      if (chkboxGuidanceMessageConf.Visibility == Visibility.Visible)
      {
        MainWindow.Settings.ShowGuidanceMessageBox = !(bool)chkboxGuidanceMessageConf.IsChecked;
      }

      this.DialogResult = false;
    }

    private void CustomMessageBox_Closing(object sender, CancelEventArgs e)
    {
      // A null DialogResult means the window was closed without a button handler, such as by the
      // title bar close. The result then falls back per button set: OK for OK, Cancel for OKCancel
      // and YesNoCancel, and No for YesNo.
      if (this.DialogResult == null)
      {
        if (m_ButtonType == MessageBoxButton.OK)
          m_Result = MessageBoxResult.OK;
        else
          if ((m_ButtonType == MessageBoxButton.OKCancel) || (m_ButtonType == MessageBoxButton.YesNoCancel))
          m_Result = MessageBoxResult.Cancel;
        else if (m_ButtonType == MessageBoxButton.YesNo)
          m_Result = MessageBoxResult.No;
      }
    }

    public MessageBoxButton ButtonIsDefault
    {
      get { return m_ButtonIsDefault; }
      set
      {
        m_ButtonIsDefault = value;
        // Every handled button set makes ButtonYes the Enter button. An unlisted value changes
        // nothing.
        switch (m_ButtonIsDefault)
        {
          case MessageBoxButton.OK:
            ButtonYes.IsDefault = true;
            break;
          case MessageBoxButton.OKCancel:
            ButtonYes.IsDefault = true;
            break;
          case MessageBoxButton.YesNo:
            ButtonYes.IsDefault = true;
            break;
          case MessageBoxButton.YesNoCancel:
            ButtonYes.IsDefault = true;
            break;
        }
      }
    }

    public MessageBoxButton ButtonIsCancel
    {
      get { return m_ButtonIsCancel; }
      set
      {
        m_ButtonIsCancel = value;
        // Chooses the button pressed by Esc. For OK it is ButtonYes itself, so Esc gives OK.
        // Otherwise it is Cancel when shown, or No for YesNo.
        switch (m_ButtonIsCancel)
        {
          case MessageBoxButton.OK:
            ButtonYes.IsCancel = true;
            break;
          case MessageBoxButton.OKCancel:
            ButtonCancel.IsCancel = true;
            break;
          case MessageBoxButton.YesNo:
            ButtonNo.IsCancel = true;
            break;
          case MessageBoxButton.YesNoCancel:
            ButtonCancel.IsCancel = true;
            break;
        }
      }
    }
  }

}
