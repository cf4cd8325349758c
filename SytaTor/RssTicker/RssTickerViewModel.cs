/*
 * Drives a ticker that shows one RSS item's title and link at a time. A Windows Forms timer tick
 * stops the timer and starts a background worker that loads the feed into items. When the worker
 * completes, ShowNext shows the next item and restarts the timer, so loading and rotation share
 * one timer. The Next and Prev commands step through the same list and restart the timer. Dispose
 * releases the timer, and a null timer then marks the object as disposed.
 */
using Devart.Shell.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.ServiceModel.Syndication;
using System.Windows.Forms;
using System.Windows.Input;
using System.Xml;

namespace RssTicker
{
    internal class RssTickerViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// An XML reader that rewrites the text of lastBuildDate and pubDate elements with no
        /// namespace into RFC 1123 form, the date form the RSS 2.0 parser reads, so feeds that use
        /// other date formats still load.
        /// </summary>
        private class RssDateTextReader : XmlTextReader
        {
            private bool isDateElement;

            public RssDateTextReader(string file)
                : base(file)
            {
            }

            public override void ReadStartElement()
            {
                // The flag is set on entering a date element and cleared on leaving it, so
                // ReadString rewrites only the text read in between.
                if (string.Equals(this.NamespaceURI, string.Empty, StringComparison.InvariantCultureIgnoreCase) && (string.Equals(this.LocalName, "lastBuildDate", StringComparison.InvariantCultureIgnoreCase) || string.Equals(this.LocalName, "pubDate", StringComparison.InvariantCultureIgnoreCase)))
                {
                    this.isDateElement = true;
                }
                base.ReadStartElement();
            }

            public override void ReadEndElement()
            {
                if (this.isDateElement)
                {
                    this.isDateElement = false;
                }
                base.ReadEndElement();
            }

            public override string ReadString()
            {
                if (this.isDateElement)
                {
                    // DateTime.TryParse uses the current culture, and text it cannot parse is
                    // replaced by the current time. Either value is converted to UTC and formatted
                    // with the invariant culture.
                    if (!DateTime.TryParse(base.ReadString(), out var result))
                    {
                        result = DateTime.Now;
                    }
                    return result.ToUniversalTime().ToString("R", CultureInfo.InvariantCulture);
                }
                return base.ReadString();
            }
        }

        private readonly string feedUrl;

        private string rssString;

        private string rssUrl;

        private string rssSummary;

        private List<SyndicationItem> items;

        private System.Windows.Forms.Timer timer;

        private int currentIndex;

        private RelayCommand nextCommand;

        private RelayCommand prevCommand;

        private BackgroundWorker worker;

        private ICommand requestNavigate;

        public ICommand NextCommand
        {
            get
            {
                if (this.nextCommand == null)
                {
                    this.nextCommand = new RelayCommand(this.ShowNext);
                }
                return this.nextCommand;
            }
        }

        public ICommand PrevCommand
        {
            get
            {
                if (this.prevCommand == null)
                {
                    this.prevCommand = new RelayCommand(this.ShowPrevious);
                }
                return this.prevCommand;
            }
        }

        public ICommand RequestNavigate
        {
            get { return this.requestNavigate; }
            set { this.requestNavigate = value; }
        }

        public string RssString
        {
            get
            {
                return this.rssString;
            }
            set
            {
                if (this.rssString != value)
                {
                    this.rssString = value;
                    this.OnPropertyChanged("RssString");
                }
            }
        }

        public string RssSummary
        {
            get
            {
                return this.rssSummary;
            }
            set
            {
                if (this.rssSummary != value)
                {
                    this.rssSummary = value;
                    this.OnPropertyChanged("RssSummary");
                }
            }
        }

        public string RssUrl
        {
            get
            {
                return this.rssUrl;
            }
            set
            {
                if (this.rssUrl != value)
                {
                    this.rssUrl = value;
                    this.OnPropertyChanged("RssUrl");
                }
            }
        }

        /// <summary>
        /// Releasing the timer also marks the object as disposed. After that the commands do
        /// nothing, and a worker that completes later finds the object disposed in ShowNext.
        /// </summary>
        public void Dispose()
        {
            if (this.timer != null)
            {
                this.timer.Stop();
                this.timer.Dispose();
                this.timer = null;
            }
        }

        private bool IsDisposed()
        {
            return this.timer == null;
        }

        private void ShowNext()
        {
            if (!this.IsDisposed())
            {
                // With nothing loaded, the command only makes sure the timer is running so that a
                // later tick can start a load; the index is left alone.
                if (this.items == null || this.items.Count == 0)
                {
                    if (!this.timer.Enabled)
                    {
                        this.timer.Start();
                    }
                }
                else
                {
                    // The timer is restarted after the item changes, so each chosen item gets a
                    // full interval. With three items, index 2 steps to 3 and wraps to 0.
                    this.timer.Stop();
                    this.currentIndex++;
                    if (this.currentIndex >= this.items.Count)
                    {
                        this.currentIndex = 0;
                    }
                    // The link changes only when the item has one; otherwise RssUrl keeps the
                    // previous link while RssString shows the new title.
                    if (this.items[this.currentIndex].Links != null && this.items[this.currentIndex].Links.Count > 0)
                    {
                        this.RssUrl = this.items[this.currentIndex].Links[0].Uri.ToString();
                    }
                    this.RssString = this.items[this.currentIndex].Title.Text;
                    this.timer.Start();
                }
            }
        }

        private void ShowPrevious()
        {
            if (!this.IsDisposed())
            {
                if (this.items == null || this.items.Count == 0)
                {
                    if (!this.timer.Enabled)
                    {
                        this.timer.Start();
                    }
                }
                else
                {
                    this.timer.Stop();
                    this.currentIndex--;
                    // Stepping back from index 0 wraps to the last item: index 2 with three items.
                    if (this.currentIndex < 0)
                    {
                        this.currentIndex = this.items.Count - 1;
                    }
                    if (this.items[this.currentIndex].Links != null && this.items[this.currentIndex].Links.Count > 0)
                    {
                        this.RssUrl = this.items[this.currentIndex].Links[0].Uri.ToString();
                    }
                    this.RssString = this.items[this.currentIndex].Title.Text;
                    this.timer.Start();
                }
            }
        }

        private void LoadFeed()
        {
            // Loading runs only while items is an empty list, so a filled list or null skips it.
            // Only entries with a title and at least one link are kept.
            if (this.items != null && this.items.Count == 0)
            {
                this.items.Clear();
                string uriString = this.feedUrl;
                XmlReader xmlReader = null;
                try
                {
                    xmlReader = new RssDateTextReader(uriString);
                    foreach (SyndicationItem item2 in SyndicationFeed.Load(xmlReader).Items)
                    {
                        if (item2.Title != null && item2.Links != null && item2.Links.Count > 0)
                        {
                            this.items.Add(item2);
                        }
                    }
                    return;
                }
                catch
                {
                    // Any failure, whether in the download or in parsing, sets items to null, and
                    // OnTimerTick starts no further load while it is null.
                    this.items = null;
                    return;
                }
                finally
                {
                    xmlReader?.Close();
                }
            }
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            // The timer is stopped first so that ticks do not pile up during a load; ShowNext
            // restarts it when the worker completes. A busy worker is not started again.
            this.timer.Stop();
            if (this.items != null && !this.worker.IsBusy)
            {
                this.worker.RunWorkerAsync();
            }
        }

        private void OnWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.ShowNext();
        }

        /// <summary>
        /// DoWork runs on a background thread, so only the list is filled here; the displayed
        /// properties change later, in ShowNext.
        /// </summary>
        private void OnWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            this.LoadFeed();
        }
    }
}
