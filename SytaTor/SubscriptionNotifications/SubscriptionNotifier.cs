/*
 * Shows one-time shell notifications about subscription expiry and trial expiry for a product, and
 * remembers which ones were shown. The single shared instance comes from GetInstance. It must be
 * given product info through Initialize before any Show method runs, because those methods read
 * _productInfo and _notificationSettings. Initialize loads the shown-flags as JSON from the
 * product's registry key and watches the settings object, so setting either subscription flag
 * writes the JSON back at once. The trial flag is left out of the JSON, so it only prevents
 * repeats while the current settings object lives.
 */
using System;
using System.ComponentModel;
using Devart.Shell;
using Devart.Shell.Common;
using EventServices;
using LocalizedStrings;
using Microsoft.Win32;
using Newtonsoft.Json;
using RegistryHelper;

namespace SubscriptionNotifications
{
    class SubscriptionNotifier
    {
        /// <summary>
        /// Created on the first GetInstance call and returned on every later one.
        /// </summary>
        private static SubscriptionNotifier _notificationHelper;

        /// <summary>
        /// Flags for notices already shown; ResetState replaces this object.
        /// </summary>
        private SubscriptionState _notificationSettings;
        private IProductInfo _productInfo;

        /// <summary>
        /// Protected so that callers obtain the instance through GetInstance.
        /// </summary>
        protected SubscriptionNotifier()
        {
        }

        public static SubscriptionNotifier GetInstance()
        {
            if (_notificationHelper == null)
                _notificationHelper = new SubscriptionNotifier();
            return _notificationHelper;
        }

        /// <summary>
        /// Only the first call takes effect: once _productInfo is set, later calls return at once,
        /// even with different product info. If the key is absent, the value is empty, or
        /// deserialization throws, the all-false defaults are kept.
        /// </summary>
        public void Initialize(IProductInfo productInfo)
        {
            if (_productInfo != null)
                return;

            this._productInfo = productInfo;
            _notificationSettings = new SubscriptionState();

            using (var regKey = RegKey.Open(productInfo, false))
            {
                if (regKey != null)
                {
                    try
                    {
                        var value = regKey.GetValue(ResourceStrings.GetString(15166), null) as string;
                        if (!string.IsNullOrEmpty(value))
                            _notificationSettings = JsonConvert.DeserializeObject<SubscriptionState>(value);
                    }
                    catch
                    {
                    }
                }
            }

            // This subscription is what makes flag changes persist, and it is attached only to the
            // object assigned in this method.
            _notificationSettings.PropertyChanged += notificationSettings_PropertyChanged;
        }

        /// <summary>
        /// Replaces the flags with all-false defaults and writes them to the registry at once, so
        /// both subscription notices can show again.
        /// </summary>
        public void ResetState()
        {
            _notificationSettings = new SubscriptionState();
            SaveSettings(_notificationSettings, _productInfo);
        }

        #region Logic for "The subscription is close to expiring/has expired" notifications
        /// <summary>
        /// The flag is set before the notice is queued. Its setter triggers an immediate registry
        /// save, and the flag stays set even if no notification service exists.
        /// </summary>
        public void ShowSubscriptionExpiringNotice()
        {
            if (_notificationSettings.SubscriptionExpiredInTwoWeeksShowed == true)
                return;

            _notificationSettings.SubscriptionExpiredInTwoWeeksShowed = true;
            var nInfo = new NotificationInfo
            {
                Caption = _productInfo.GetString(ProductInfoString.ProductName),
                Text = Localizer.LocalizationHelper.GetResourceString(ResourceStrings.GetString(15196)),
                Image = _productInfo.GetImage(ProductImage.NotificationProductIcon),
                AutoHideDelay = 20000,
                ItemClick = SubscriptionExpiredInTwoWeeksNotification_ItemClick,
            };
            ShowNotificationWithRandomDelay(nInfo);
        }

        /// <summary>
        /// Opens the renew page under the product home URL, whatever value the click reports.
        /// </summary>
        void SubscriptionExpiredInTwoWeeksNotification_ItemClick(string value)
        {
            new OpenUrlCommand(_productInfo.GetString(ProductInfoString.HomeUrl), "/PostgreSQL-Renew-Now.aspx").Execute(null);
        }

        public void ShowSubscriptionExpiredNotice()
        {
            if (_notificationSettings.SubscriptionExpiredShowed == true)
                return;

            _notificationSettings.SubscriptionExpiredShowed = true;
            var nInfo = new NotificationInfo
            {
                Caption = _productInfo.GetString(ProductInfoString.ProductName),
                Text = Localizer.LocalizationHelper.GetResourceString(ResourceStrings.GetString(15262)),
                Image = _productInfo.GetImage(ProductImage.NotificationProductIcon),
                AutoHideDelay = 20000,
                ItemClick = SubscriptionExpiredNotification_ItemClick,
            };
            ShowNotificationWithRandomDelay(nInfo);
        }

        /// <summary>
        /// Unlike the two-week handler, this acts only when the clicked value equals one specific
        /// resource string.
        /// </summary>
        void SubscriptionExpiredNotification_ItemClick(string value)
        {
            if (value == ResourceStrings.GetString(15560))
                new OpenUrlCommand(_productInfo.GetString(ProductInfoString.HomeUrl), "/PostgreSQL-Renew-Now.aspx").Execute(null);
        }

        #endregion

        #region Logic for "The trial is about to expire" notifications

        /// <summary>
        /// Shown at once, with no random delay. daysLeft fills the placeholder in the localized
        /// text, so 5 inserts "5".
        /// </summary>
        public void ShowTrialExpiredNotice(int daysLeft)
        {
            if (_notificationSettings.TrialExpiresShowed == true)
                return;

            _notificationSettings.TrialExpiresShowed = true;
            var nInfo = new NotificationInfo
            {
                Caption = _productInfo.GetString(ProductInfoString.ProductName),
                Text = string.Format(Localizer.LocalizationHelper.GetResourceString(ResourceStrings.GetString(15328)), daysLeft),
                Image = _productInfo.GetImage(ProductImage.NotificationProductIcon),
                AutoHideDelay = 20000,
                ItemClick = TrialExpiredNotification_ItemClick,
            };
            var notificationService = ServiceManager.GetService<INotificationService>();
            if (notificationService != null)
                notificationService.ShowNotivication(nInfo);
        }

        /// <summary>
        /// One value opens the renew page, and another publishes a NotificationEvent carrying this
        /// product's info for subscribers. Any other value does nothing.
        /// </summary>
        void TrialExpiredNotification_ItemClick(string value)
        {
            if (value == ResourceStrings.GetString(15618))
            {
                new OpenUrlCommand(_productInfo.GetString(ProductInfoString.HomeUrl), "/PostgreSQL-Renew-Now.aspx").Execute(null);
            }
            else if (value == ResourceStrings.GetString(15628))
            {
                var notificationEvent = EventAggregator.GetInstance().GetEvent<NotificationEvent>();
                var payload = new NotificationPayload();
                payload.SetProductInfo(_productInfo);
                notificationEvent.Publish(payload);
            }
        }
        #endregion

        /// <summary>
        /// Changes to TrialExpiresShowed don't trigger a save.
        /// </summary>
        private void notificationSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SubscriptionExpiredInTwoWeeksShowed" || e.PropertyName == "SubscriptionExpiredShowed")
            {
                SaveSettings(_notificationSettings, _productInfo);
            }
        }

        /// <summary>
        /// Opens the key for writing and stores the settings as a JSON string under the same value
        /// name that Initialize reads. Any write error is swallowed, and the key is closed in every
        /// case.
        /// </summary>
        private static void SaveSettings(SubscriptionState settings, IProductInfo productInfo)
        {
            var regKey = RegKey.Open(productInfo, true);
            try
            {
                var data = JsonConvert.SerializeObject(settings);
                regKey.SetValue(ResourceStrings.GetString(15166), data);
            }
            catch
            {
            }
            finally
            {
                regKey.Close();
            }
        }

        /// <summary>
        /// Does nothing if no notification service is registered. Next(10000, 30000) returns 10000
        /// to 29999, because the upper bound is exclusive.
        /// </summary>
        private void ShowNotificationWithRandomDelay(NotificationInfo nInfo)
        {
            var notificationService = ServiceManager.GetService<INotificationService>();
            if (notificationService != null)
            {
                nInfo.BeforeShowDelay = new System.Random().Next(10000, 30000);
                notificationService.ShowNotivication(nInfo);
            }
        }

        /// <summary>
        /// Setters raise PropertyChanged only when the value actually changes, so assigning true
        /// twice causes a single save.
        /// </summary>
        private class SubscriptionState : INotifyPropertyChanged
        {
            private bool subscriptionExpiredInTwoWeeksShowed = false;
            private bool subscriptionExpiredShowed = false;
            private bool trialExpiresShowed = false;


            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Serialized under the short JSON key given here, which must stay stable to read back
            /// flags already stored.
            /// </summary>
            [JsonProperty(PropertyName = "Setw")]
            public bool SubscriptionExpiredInTwoWeeksShowed
            {
                get { return subscriptionExpiredInTwoWeeksShowed; }
                set
                {
                    if (subscriptionExpiredInTwoWeeksShowed != value)
                    {
                        subscriptionExpiredInTwoWeeksShowed = value;
                        NotifyPropertyChanged("SubscriptionExpiredInTwoWeeksShowed");
                    }
                }
            }

            [JsonProperty(PropertyName="Se")]
            public bool SubscriptionExpiredShowed
            {
                get { return subscriptionExpiredShowed; }
                set
                {
                    if (subscriptionExpiredShowed != value)
                    {
                        subscriptionExpiredShowed = value;
                        NotifyPropertyChanged("SubscriptionExpiredShowed");
                    }
                }
            }

            /// <summary>
            /// Excluded from JSON, so this flag is neither saved nor loaded.
            /// </summary>
            [JsonIgnore]
            public bool TrialExpiresShowed
            {
                get { return trialExpiresShowed; }
                set
                {
                    if (trialExpiresShowed != value)
                    {
                        trialExpiresShowed = value;
                        NotifyPropertyChanged("TrialExpiresShowed");
                    }
                }
            }

            private void NotifyPropertyChanged(string propName)
            {
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
