#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using Devart.Shell;
using Devart.Shell.Common;

#endregion

namespace Devart.SytaTor.Studio
{
	using Resources;

	sealed class OracleDataCompareProductInfo : ProductInfo
	{
        public OracleDataCompareProductInfo()
		{
			const string industryLink = "sytator/oracle/datacompare";
			const string mainLink = "www.devart.com/";
			// Only the forum, feedback and documentation links are built on fullLink, which adds
			// the scheme; the home, order, support and top-product links use mainLink with no
			// scheme.
			const string fullLink = "http://" + mainLink;

            // Assigned before the feedback link is built, because that code URL-encodes this
            // field.
            productEdition = "Standard";

            IdentifyProduct(
                new Guid("{CCA44580-E04A-42ef-A0DB-53CE607BE8F9}"),
                new Guid("{60D6C8DD-F105-4588-8EBB-DB3BCD6912A7}"),
                "400");

			SetHomePage(mainLink + ProductInfo.GetLocalizationSuffix(true) + industryLink);
			SetOrderLink(mainLink + industryLink + "/ordering.html");
			SetForumLink(fullLink + ProductInfo.GetLocalizationSuffix(true) + "forums/viewforum.php?f=22");

			// The pn and pv placeholders receive the URL-encoded product name and Version.
			// Encoding stops spaces or reserved characters in the name from breaking the query
			// string.
			string feedbackLink = fullLink + ProductInfo.GetLocalizationSuffix(true) + industryLink
				+ "/feedback.html?pn={0}&pv={1}&s=1";
			feedbackLink += "&trial=1";
			string productName = HttpUtility.UrlEncode(ProductName);
			string edition = HttpUtility.UrlEncode(productEdition);
			string buildType = HttpUtility.UrlEncode(ProductInfo.GetBuildTypeString(BuildType, false));
			SetFeedbackLink(string.Format(feedbackLink, productName, Version, edition, buildType));
			SetHelpNamespace("Devart.DataCompareOracle" + ProductInfo.GetBuildTypeString(BuildType, false));
			SetSupport(mainLink + ProductInfo.GetLocalizationSuffix(true) + industryLink + "/support.html");
			SetBlogLink("http://blog.devart.com/category/sytator-oracle");
			SetSiteCode("sytator/Oracle/datacompare");
			SetSiteTargetIde(null);
			SetTopProductLink(mainLink + "sytator/oracle/studio/");
			
			SetLockedFeaturesRestrictionMessage(String.Format(SR.RestrictedFunctionalityMessage, ProductInfo.Studio));
			SetDocumentationLink(string.Format("{0}{1}/docs/", fullLink, industryLink));
        }

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object)")]
        public override string GetString(ProductInfoString infoType)
        {
            switch (infoType)
            {
                case ProductInfoString.Copyrights:
                    // Formats with the shell's LocaleInfo as the provider and a fixed year range.
                    // Every other info type falls through to the base implementation.
                    return string.Format(ServiceManager.Shell.LocaleInfo, StringsRes.DevartCopyrightFormat, "2010-2016");
            }
            return base.GetString(infoType);
        }
	}
}
