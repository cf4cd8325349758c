/*
 * Holds what one entry of a recent files list displays: name, file path, image, position, subtitle
 * and tooltip. Only Image raises a property change notification, so changes to the other values
 * after binding are not passed on to the view.
 */
using System.Windows;
using Devart.Shell.Common;

namespace RecentFiles2
{
    internal class RecentFileItem : ViewModelBase
    {
        private object image;
        private string name;
        private string filePath;
        private int index;
        private string subtitle;
        private string tooltip;
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        public string FilePath
        {
            get
            {
                return this.filePath;
            }
            set
            {
                this.filePath = value;
            }
        }
        public object Image
        {
            get
            {
                return this.image;
            }

            set
            {
                // For an object this comparison is by reference, so assigning the same instance
                // again raises no notification.
                if (this.image != value)
                {
                    this.image = value;
                    this.OnPropertyChanged("Image");
                }
            }
        }
        public int GetIndex()
        {
            return this.index;
        }
        public void SetIndex(int value)
        {
            this.index = value;
        }
        public string GetSubtitle()
        {
            return this.subtitle;
        }
        public void SetSubtitle(string value)
        {
            this.subtitle = value;
        }
        public string GetTooltip()
        {
            return this.tooltip;
        }
        public void SetTooltip(string value)
        {
            this.tooltip = value;
        }
        /// <summary>
        /// Visible when a file path is set, otherwise Hidden, which still reserves the tooltip's
        /// layout space. The value is computed on each read, and no notification is raised when
        /// FilePath changes.
        /// </summary>
        public Visibility TooltipVisibility
        {
            get
            {
                if (!string.IsNullOrEmpty(FilePath))
                {
                    return Visibility.Visible;
                }
                return Visibility.Hidden;
            }
        }
    }
}
