/*
 * Backs the outer start page: product branding, edition color, link commands, an RSS ticker, and a
 * hosted content view model. The style colors it publishes through a resource dictionary are
 * rebuilt on every visual-style change. Each change also updates Skin and IsDark, resets the
 * cached edition brush and tells the hosted content to reskin. ReleaseResources must be called to
 * detach from the style service and dispose the ticker.
 */
using System;
using System.Windows;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor.Trial;
using RssTicker;

using ICommand = System.Windows.Input.ICommand;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;
using Color = System.Windows.Media.Color;
using Brush = System.Windows.Media.Brush;

namespace StartPage
{
  internal class StartPageViewModel : ViewModelBase
  {
    /// <summary>
    /// Property-change name used by the Skin setter.
    /// </summary>
    public static readonly string SkinPropertyName = nameof(Skin);

    private string skin;
    private ResourceDictionary resources;
    private Brush editionColor;
    private bool isDark;
    private IStartPageContent content;
    private RssTickerViewModel navigator;
    private ICommand storeCommand;
    private ICommand buyCommandTarget;

    public StartPageViewModel()
    {
      resources = new ResourceDictionary();

      ProductLogo = XamlImage.LoadFrameworkElement(Resource.Logo, 65, 75);

      SetNavigator(new RssTickerViewModel());
      GetNavigator().RequestNavigate = new OpenUrlCommand(string.Empty, "startpage");

      ServiceManager.VisualStyle.StyleChanged += OnStyleChanged;
      // Calling the handler once here fills the resource dictionary before any style change
      // occurs; content is still null at this point, so only the null check below protects the
      // call.
      OnStyleChanged(ServiceManager.VisualStyle, EventArgs.Empty);
    }

    public void ReleaseResources()
    {
      // TryGetService allows release even when the style service is no longer available.
      var styleService = ServiceManager.TryGetService<IVisualStyleService>();
      if (styleService != null)
      {
        styleService.StyleChanged -= OnStyleChanged;
      }
      if (GetNavigator() != null)
      {
        GetNavigator().Dispose();
        SetNavigator(null);
      }
    }

    #region properties

    public ResourceDictionary GetResourceDictionary()
    {
      return resources;
    }

    public bool GetIsDark()
    {
      return isDark;
    }

    private void SetIsDark(bool value)
    {
      isDark = value;
    }

    public string Skin
    {
      get { return skin; }
      set
      {
        // Change notification fires only when the value actually differs.
        if (skin != value)
        {
          skin = value;
          OnPropertyChanged(SkinPropertyName);
        }
      }
    }

    public Visibility EditionVisible
    {
      get
      {
        if (!string.IsNullOrEmpty(Edition))
          return Visibility.Visible;
        // Hidden rather than Collapsed, so the edition area keeps its layout space when there is
        // no edition text.
        return Visibility.Hidden;
      }
    }

    public string Edition { get; set; }

    public string ProductNameLine1 { get; set; }

    public string ProductNameLine2 { get; set; }

    public object ProductLogo { get; private set; }

    public Brush EditionColor
    {
      get
      {
        // The brush is built on first read from the edition's banner color, keeping only its RGB
        // channels.
        if (editionColor == null)
        {
          var color = LicenseBanners.BannerFactory.GetColor(Edition);
          editionColor = new SolidColorBrush(Color.FromRgb(color.R, color.G, color.B));
        }

        return editionColor;
      }
      set
      {
        editionColor = value;
        OnPropertyChanged("EditionColor");
      }
    }

    public IStartPageContent GetContent()
    {
      return content;
    }

    public void SetContent(IStartPageContent value)
    {
      content = value;
    }

    public StartPageView ContentView
    {
      // Requires SetContent to have been called first.
      get { return GetContent().View; }
    }

    public Visibility BuyCommandVisible()
    {
      if (GetBuyCommandTarget() == null)
        return Visibility.Hidden;
      return Visibility.Visible;
    }

    public Visibility ShopingCartVisible
    {
      get
      {
        // Collapsed removes the cart from layout when the license cannot be activated.
        if (!ProductLicense.CanActivate)
          return Visibility.Collapsed;
        return Visibility.Visible;
      }
    }

    public RssTickerViewModel GetNavigator()
    {
      return navigator;
    }

    private void SetNavigator(RssTickerViewModel value)
    {
      navigator = value;
    }

    #endregion

    #region commands

    public ICommand SupportCommand { get; set; }

    public ICommand HelpCommand { get; set; }

    public ICommand BlogCommand { get; set; }

    public ICommand ForumCommand { get; set; }

    public ICommand GetStoreCommand()
    {
      return storeCommand;
    }

    public void SetStoreCommand(ICommand value)
    {
      storeCommand = value;
    }

    public ICommand FeedbackCommand { get; set; }

    public ICommand BuyCommand { get; set; }

    public ICommand GetBuyCommandTarget()
    {
      return buyCommandTarget;
    }

    public void SetBuyCommandTarget(ICommand value)
    {
      buyCommandTarget = value;
    }

    #endregion

    private void OnStyleChanged(object sender, EventArgs e)
    {
      // The sender must be the style service, as it is both for the event and for the direct call
      // in the constructor.
      var style = (IVisualStyleService)sender;

      resources["WindowColor"] = style.GetColor(SkinColors.WindowColor).ToMediaColor();
      resources["ForeColor"] = style.GetColor(SkinColors.TextDisabled).ToMediaColor();
      resources["TextHighLight"] = style.GetColor(SkinColors.TextHighLight).ToMediaColor();
      resources["BorderColor"] = style.GetColor(SkinColors.BorderColor).ToMediaColor();
      resources["RssForeColor"] = style.GetColor(SkinColors.TextHighLight).ToMediaColor();
      resources["RssBackground"] = style.GetColor(SkinColors.WindowColor).ToMediaColor();
      resources["HeaderColor"] = style.GetColor(SkinColors.HeaderColor).ToMediaColor();
      // Alpha 100 out of 255 makes the selection a translucent tint of the highlight color; the
      // grayed text below uses 180.
      resources["SelectionColor"] = System.Drawing.Color.FromArgb(100, style.GetColor(SkinColors.TextHighLight)).ToMediaColor();
      resources["TabHeaderDecorationColor"] = style.GetColor(SkinColors.TextHighLight).ToMediaColor();
      resources["WindowColorBrush"] = new SolidColorBrush(style.GetColor(SkinColors.WindowColor).ToMediaColor());
      resources["ForeColorBrush"] = new SolidColorBrush(style.GetColor(SkinColors.TextDisabled).ToMediaColor());
      resources["TextHighLightBrush"] = new SolidColorBrush(style.GetColor(SkinColors.WindowColor).ToMediaColor());
      resources["BorderColorBrush"] = new SolidColorBrush(style.GetColor(SkinColors.BorderColor).ToMediaColor());
      resources["GrayedTextBrush"] =
          new SolidColorBrush(System.Drawing.Color.FromArgb(180, style.GetColor(SkinColors.TextDisabled)).ToMediaColor());
      SetIsDark(style.IsDark);
      Skin = style.Style.ToString();
      // Setting null raises EditionColor's change notification and discards the cached brush, so
      // the next read rebuilds it.
      EditionColor = null;
      if (GetContent() != null)
      {
        // The content is told last, after the shared resources already hold the new colors.
        GetContent().SkinChanged();
      }
    }
  }
}
