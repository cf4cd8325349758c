using System;
using System.Globalization;
using System.Reflection;
using Microsoft.Win32;

namespace Devart.Shell.Common
{
	/// <summary>
	/// Base of a product's info. Name and version come from the product info's assembly. No
	/// licence key exists for the product, so it always runs as an evaluation: the evaluation
	/// starts on the first run (the date is kept in the registry) and lasts EvaluationDays days.
	/// </summary>
	public abstract class ProductInfo : IProductInfo, ILaysenseInfo
	{
		public const string Studio = "SytaTor Studio";
		public const int EvaluationDays = 30;

		protected string productEdition;
		string homePage, orderLink, forumLink, feedbackLink, helpNamespace, support, blogLink, siteCode, siteTargetIde, topProductLink, restrictionMessage, documentationLink;

		public Guid ProductId { get; private set; }

		public Guid ShellId { get; private set; }

		public string ProductCode { get; private set; }

		public string ProductName
		{
			get
			{
				var product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(GetType().Assembly, typeof(AssemblyProductAttribute));
				return product != null ? product.Product : GetType().Assembly.GetName().Name;
			}
		}

		public Version Version
		{
			get { return GetType().Assembly.GetName().Version; }
		}

		public BuildType BuildType
		{
			get { return BuildType.Release; }
		}

		protected void IdentifyProduct(Guid productId, Guid shellId, string productCode)
		{
			ProductId = productId;
			ShellId = shellId;
			ProductCode = productCode;
		}

		protected void SetHomePage(string value) { homePage = value; }
		protected void SetOrderLink(string value) { orderLink = value; }
		protected void SetForumLink(string value) { forumLink = value; }
		protected void SetFeedbackLink(string value) { feedbackLink = value; }
		protected void SetHelpNamespace(string value) { helpNamespace = value; }
		protected void SetSupport(string value) { support = value; }
		protected void SetBlogLink(string value) { blogLink = value; }
		protected void SetSiteCode(string value) { siteCode = value; }
		protected void SetSiteTargetIde(string value) { siteTargetIde = value; }
		protected void SetTopProductLink(string value) { topProductLink = value; }
		protected void SetLockedFeaturesRestrictionMessage(string value) { restrictionMessage = value; }
		protected void SetDocumentationLink(string value) { documentationLink = value; }

		/// <summary>
		/// The site's language folder for the UI culture ("ru/" for Russian), or empty.
		/// </summary>
		public static string GetLocalizationSuffix(bool withSlash)
		{
			if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName != "ru")
				return string.Empty;
			return withSlash ? "ru/" : "ru";
		}

		public static string GetBuildTypeString(BuildType buildType, bool withSpace)
		{
			if (buildType == BuildType.Release)
				return string.Empty;
			return (withSpace ? " " : string.Empty) + buildType;
		}

		static string Url(string link)
		{
			return link == null || link.Contains("://") ? link : "http://" + link;
		}

		/// <summary>
		/// The maker's home page: the product's home page less the product's path on the site (its
		/// site code).
		/// </summary>
		string SiteHomePage()
		{
			if (homePage == null || string.IsNullOrEmpty(siteCode) || !homePage.EndsWith(siteCode, StringComparison.OrdinalIgnoreCase))
				return homePage;
			return homePage.Substring(0, homePage.Length - siteCode.Length);
		}

		public virtual string GetString(ProductInfoString infoType)
		{
			switch (infoType)
			{
				case ProductInfoString.ProductName:
				case ProductInfoString.ProductNameTop:
					return ProductName;
				case ProductInfoString.FullProductName:
					return ProductName + " " + productEdition;
				case ProductInfoString.Edition:
					return productEdition;
				case ProductInfoString.HomeUrl:
				case ProductInfoString.UDProductHomeUrl:
					return Url(SiteHomePage());
				case ProductInfoString.ProductHomeUrl:
					return Url(homePage);
				case ProductInfoString.ProductForumUrl:
					return Url(forumLink);
				case ProductInfoString.OrderUrl:
					return Url(orderLink);
				case ProductInfoString.FeedbackUrl:
				case ProductInfoString.UDProductSupportAndFeedback:
					return Url(feedbackLink);
				case ProductInfoString.SupportUrl:
					return Url(support);
				case ProductInfoString.BlogUrl:
					return Url(blogLink);
				case ProductInfoString.DocumentationUrl:
					return Url(documentationLink);
				case ProductInfoString.UpdateURL:
					return Url(topProductLink);
			}
			return null;
		}

		/// <summary>
		/// The product ships no images of its own.
		/// </summary>
		public virtual System.Drawing.Image GetImage(ProductImage image)
		{
			return null;
		}

		/// <summary>
		/// Days left of the evaluation; the first call on a machine, with no start kept, starts it.
		/// </summary>
		public int EvaluationDaysLeft
		{
			get
			{
				string path = ServiceManager.Shell.GetRegistryRoot(RegistryHive.CurrentUser) + "Evaluation";
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
				{
					DateTime start;
					object value = key.GetValue("Start");
					if (value == null)
					{
						start = DateTime.UtcNow;
						key.SetValue("Start", start.ToString("o", CultureInfo.InvariantCulture));
					}
					// A start that can't be read, or a clock set back before the start, ends the evaluation.
					else if (!DateTime.TryParseExact(value as string, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out start) || start > DateTime.UtcNow.AddMinutes(5))
						return 0;
					return Math.Max(0, EvaluationDays - (int)(DateTime.UtcNow - start).TotalDays);
				}
			}
		}

		public void CheckTrial(int context)
		{
			if (EvaluationDaysLeft == 0)
				throw new MessageException(string.Format(CultureInfo.CurrentCulture, SR.EvaluationExpired, ProductName));
		}

		public void ValidateLaysense(int context)
		{
			if (EvaluationDaysLeft > 0)
				return;
			TrialForm.Show(this, context, 0);
			Devart.Common.UnsafeNativeMethods.TerminateProcess(Devart.Common.UnsafeNativeMethods.GetCurrentProcess(), 1);
		}
	}
}
