/*
 * Keeps the two lists on a comparison start page: command shortcuts and recently opened comparison
 * documents. Recent files come from the IRecentFileProvider service and are kept only if they
 * still exist on disk and match the configured extension. Each entry is decorated with category
 * names and images, which are looked up through ICategoryService and cached per category id. If
 * the recent-file service is not loaded yet, the view model waits for ServiceCreated before
 * hooking up. SkinChanged clears the category cache and rebuilds every image for the new colors.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using Devart.SytaTor;
using Devart.Shell;
using Devart.Shell.Common;
using dq = CompareDocuments;
using r = CompareDocuments;

using ICommand = System.Windows.Input.ICommand;
using ImageSource = System.Windows.Media.ImageSource;

namespace CompareStartPage
{
  internal class CompareStartPageViewModel : ViewModelBase, IStartPageContent
  {
    /// <summary>
    /// Created lazily by View, with this view model as its DataContext.
    /// </summary>
    private Devart.SytaTor.StartPage.CompareStartPageContent view;

    private ObservableCollection<RecentFiles2.RecentFileItem> commandItems;
    private ObservableCollection<dq.RecentFileItem> filesItems;

    /// <summary>
    /// Used once: it defers the first recent-file load by a second after the provider is hooked up.
    /// </summary>
    private Timer recentFilesTimer;
    private ICategoryService categoryService;
    /// <summary>
    /// Holds only categories that were actually found, so ids that fail to resolve are looked up
    /// again on each request.
    /// </summary>
    private readonly Dictionary<Guid, CategoryInfo> categoryCache;
    private r.IImageProvider fileImageProvider;

    private readonly ICommand commandListItemClick;
    private readonly ICommand recentFilesItemClick;

    /// <summary>
    /// Must be in the dot-prefixed form that Path.GetExtension returns, or HasFileExtension matches
    /// nothing.
    /// </summary>
    private string extension;

    internal CompareStartPageViewModel()
    {
      this.categoryCache = new Dictionary<Guid, CategoryInfo>();

      // The commands are built before the recent files load, so OpenRecentFileCommand already has
      // this instance when items appear.
      this.commandListItemClick = new ItemCommands.RunCommandItemCommand();
      this.recentFilesItemClick = new RecentFiles.OpenRecentFileCommand(this);

      this.LoadCurrentRecentProjects();
    }

    public r.IImageProvider GetImageProvider()
    {
      return this.fileImageProvider;
    }

    public void SetImageProvider(r.IImageProvider value)
    {
      this.fileImageProvider = value;
    }

    public StartPageView View
    {
      get
      {
        if (view == null)
        {
          view = new Devart.SytaTor.StartPage.CompareStartPageContent();
          view.DataContext = this;
        }
        return view;
      }
    }

    public ICommand GetCommandItemCommand()
    {
      return this.commandListItemClick;
    }

    public ICommand GetOpenRecentFileCommand()
    {
      return this.recentFilesItemClick;
    }

    public ObservableCollection<RecentFiles2.RecentFileItem> CommandItems
    {
      get
      {
        if (this.commandItems == null)
        {
          this.commandItems = new ObservableCollection<RecentFiles2.RecentFileItem>();
        }

        return this.commandItems;
      }
    }

    public ObservableCollection<dq.RecentFileItem> FilesItems
    {
      get
      {
        if (this.filesItems == null)
        {
          this.filesItems = new ObservableCollection<dq.RecentFileItem>();
        }

        return this.filesItems;
      }
    }

    public string GetFileExtension()
    {
      return this.extension;
    }

    public void SetFileExtension(string value)
    {
      this.extension = value;
    }

    /// <summary>
    /// The cache is cleared first so that GetCategoryInfo rebuilds category images under the new
    /// skin instead of returning the old ones.
    /// </summary>
    public void SkinChanged()
    {
      this.categoryCache.Clear();

      this.ChangeCommandItemsSkin();

      this.ChangeRecentFilesSkin();
    }

    private void ChangeCommandItemsSkin()
    {
      foreach (var commandItem in this.CommandItems)
      {
        // Each command item's index selects its XAML image, which is rendered at 24 by 24 in the
        // current window color.
        string xaml = ServiceManager.Images.GetXaml(commandItem.GetIndex(), SkinColors.WindowColor);
        commandItem.Image = XamlImage.LoadFrameworkElement(xaml, 24, 24);
      }
    }

    private void ChangeRecentFilesSkin()
    {
      foreach (var recentDocument in this.FilesItems)
      {
        // Items with a type of 0 on a side get no images for that side.
        if (recentDocument.GetSourceType() != 0)
        {
          var sourceInfo = this.GetCategoryInfo(recentDocument.GetSourceCategoryId());
          recentDocument.ArrowImage = XamlImage.LoadFrameworkElement(ServiceManager.Images.GetXaml(837, SkinColors.WindowColor), 32, 32);
          recentDocument.SourceImage = this.GetImageProvider().GetImage(recentDocument.GetSourceType(), true);
          recentDocument.SourceCategoryImage = sourceInfo != null ? sourceInfo.GetCategoryImage() : null;
        }

        if (recentDocument.TargetType != 0)
        {
          var targetInfo = this.GetCategoryInfo(recentDocument.GetTargetCategoryId());
          recentDocument.TargetCategoryImage = targetInfo != null ? targetInfo.GetCategoryImage() : null;
          recentDocument.TargetImage = this.GetImageProvider().GetImage(recentDocument.TargetType, false);
        }
      }
    }

    /// <summary>
    /// If the provider already exists, this subscribes to its list changes and starts the one-shot
    /// timer; otherwise it waits for OnServiceCreated to call it again.
    /// </summary>
    private void LoadCurrentRecentProjects()
    {
      if (ServiceManager.IsServiceLoaded<IRecentFileProvider>())
      {
        ServiceManager.GetService<IRecentFileProvider>().ListChanged += this.OnRecentFilesChanged;

        this.recentFilesTimer = new Timer();
        this.recentFilesTimer.Interval = 1000;
        this.recentFilesTimer.Tick += this.OnRecentFilesTimerTick;
        this.recentFilesTimer.Start();
      }
      else
      {
        ServiceManager.ServiceCreated += this.OnServiceCreated;
      }
    }

    private void OnRecentFilesChanged(object sender, EventArgs e)
    {
      this.RefreshRecentFiles();
    }

    private void OnRecentFilesTimerTick(object sender, EventArgs e)
    {
      // Stopping before refreshing makes this a single delayed load rather than a refresh every
      // second.
      this.recentFilesTimer.Stop();
      this.RefreshRecentFiles();
    }

    public void RefreshRecentFiles()
    {
      // A refresh rebuilds the whole list, so handlers for ListChanged and the timer can call it
      // repeatedly without creating duplicates.
      this.FilesItems.Clear();

      this.LoadRecentFilesInternal();
    }

    private void LoadRecentFilesInternal()
    {
      foreach (string file in ServiceManager.GetService<IRecentFileProvider>().RecentFiles)
      {
        // The file must exist and its extension must match case-insensitively; for example "a.TXT"
        // passes when the extension is ".txt".
        if (File.Exists(file) && this.HasFileExtension(file))
        {
          // Files that the image provider cannot describe return null and are left out.
          var item = (dq.RecentFileItem)this.GetImageProvider().LoadDocumentInfo(file);
          if (item != null)
          {
            var sourceInfo = this.GetCategoryInfo(item.GetSourceCategoryId());
            var targetInfo = this.GetCategoryInfo(item.GetTargetCategoryId());

            item.SourceCategory = sourceInfo != null ? sourceInfo.GetCategoryName() : null;
            item.TargetCategory = targetInfo != null ? targetInfo.GetCategoryName() : null;
            item.SourceCategoryImage = sourceInfo != null ? sourceInfo.GetCategoryImage() : null;
            item.TargetCategoryImage = targetInfo != null ? targetInfo.GetCategoryImage() : null;

            this.FilesItems.Add(item);
          }
        }
      }

      // The placeholder keeps the list from ever being empty, which the indexing below relies on.
      if (this.FilesItems.Count == 0)
      {
        this.FilesItems.Add(new dq.RecentFileItem
        {
          Title = StudioSR.RecentFilesControl_NoRecentProjects,
          Path = StudioSR.RecentFilesControl_NoRecentProjectsDescription,
          TitleEnabled = false
        });
      }

      // Hides the separator under the final row; the index is always valid because the list holds
      // at least one item here.
      this.FilesItems[this.FilesItems.Count - 1].BorderVisible = Visibility.Collapsed;
    }

    private void OnServiceCreated(Guid serviceGuid, object service)
    {
      // The event gives only a Guid, so the provider's COM-style type GUID is compared to detect
      // it.
      var guid = typeof(IRecentFileProvider).GUID;
      if (serviceGuid == guid)
      {
        this.LoadCurrentRecentProjects();
        // Unsubscribes after the first match so later service creations do not register the
        // provider twice.
        ServiceManager.ServiceCreated -= this.OnServiceCreated;
      }
    }

    /// <summary>
    /// Returns the cached entry if there is one; otherwise it resolves the category through the
    /// lazily fetched service and returns null when the service is missing or the category cannot
    /// be found.
    /// </summary>
    private CategoryInfo GetCategoryInfo(Guid id)
    {
      if (this.categoryCache.ContainsKey(id))
      {
        return this.categoryCache[id];
      }

      if (this.categoryService == null)
      {
        this.categoryService = ServiceManager.GetService<ICategoryService>();

        if (this.categoryService == null)
        {
          return null;
        }
      }

      ICategory category = null;
      try
      {
        // An empty id and an ArgumentException from the service both leave category null, so the
        // method returns null.
        category = id == Guid.Empty ? null : this.categoryService.GetCategory(id);
      }
      catch (ArgumentException)
      {
      }

      CategoryInfo categoryInfo = null;
      if (category != null)
      {
        var imageProvider = this.categoryService.GetCategoryImageProviderByCategory(id);
        // The name is wrapped in parentheses, for example "X" becomes "(X)", and the GDI bitmap is
        // converted for WPF.
        categoryInfo = new CategoryInfo(id, ((System.Drawing.Bitmap)imageProvider.GetImage(id)).ToMediaBitmap(), "(" + category.Name + ")");
        this.categoryCache.Add(id, categoryInfo);
      }
      return categoryInfo;
    }

    private bool HasFileExtension(string file)
    {
      return Path.GetExtension(file).Equals(this.GetFileExtension(), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Read-only snapshot of a category; its setters are private and called only from the
    /// constructor.
    /// </summary>
    private class CategoryInfo
    {
      private Guid categoryId;
      private ImageSource image;
      private string name;

      public CategoryInfo(Guid categoryId, ImageSource image, string name)
      {
        this.SetCategoryId(categoryId);
        this.SetCategoryImage(image);
        this.SetCategoryName(name);
      }

      public Guid GetCategoryId()
      {
        return this.categoryId;
      }

      private void SetCategoryId(Guid value)
      {
        this.categoryId = value;
      }

      public ImageSource GetCategoryImage()
      {
        return this.image;
      }

      private void SetCategoryImage(ImageSource value)
      {
        this.image = value;
      }

      public string GetCategoryName()
      {
        return this.name;
      }

      private void SetCategoryName(string value)
      {
        this.name = value;
      }
    }

  }
}
