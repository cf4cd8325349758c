/*
 * Builds branding images for the license UI and picks a product accent color from the shell's
 * visual style. GetLogo and LoadLocalizedBanner each cache their result in a static field on the
 * first call, so later calls return that image and ignore their arguments. LoadLocalizedBanner
 * fills color placeholders in the XAML skin text, using GetColor, before rendering it.
 */
using System;
using System.Drawing;
using System.Text;
using Devart.Shell;
using Devart.Shell.Common;
using System.Resources;
using LocalizedStrings;

namespace LicenseBanners
{
    internal class BannerFactory
    {
        /// <summary>
        /// Both caches are set only on first use and last for the process.
        /// </summary>
        private static Image VersionLogo;
        private static Image VersionSkin;

        public static Image GetLogo(Image logo, string version)
        {
            if (VersionLogo != null)
                return VersionLogo;

            // Copies the supplied logo into a new bitmap so the caller's image isn't drawn on. It
            // also fixes the resolution at 96 DPI so the overlay is placed by pixels, not scaled
            // by the source DPI.
            VersionLogo = new Bitmap(logo);
            ((Bitmap)VersionLogo).SetResolution(96f, 96f);
            var versionGraph = Graphics.FromImage(VersionLogo);
            // Renders the version XAML at 64x74 and draws it 5 pixels right of and 24 pixels below
            // the logo's top-left corner.
            var ver = XamlImage.Load(version, 64, 74, false);
            versionGraph.DrawImage(ver, 5, 24);
            versionGraph.Dispose();
            return VersionLogo;
        }

        public static Image LoadLocalizedBanner(IProductInfo product, string skin)
        {
            if (VersionSkin != null)
                return VersionSkin;

            // Substitution happens only when the skin contains the placeholder resource string;
            // otherwise the text is loaded unchanged.
            if (skin.IndexOf(ResourceStrings.GetString(10484), StringComparison.InvariantCulture) >= 0)
            {
                var style = product.GetString(ProductInfoString.BackStageTopColor).ToUpper();
                var skinBuilder = new StringBuilder(skin);
                skinBuilder.Replace(ResourceStrings.GetString(10484), style);
                var color = GetColor(style);
                // The second placeholder becomes an ARGB hex color. For example, A=255, R=31,
                // G=78, B=121 gives "#FF1F4E79".
                skinBuilder.Replace(ResourceStrings.GetString(10498), string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}",
                    color.A, color.R, color.G, color.B));
                skin = skinBuilder.ToString();
            }

            VersionSkin = XamlImage.Load(skin, true);

            return VersionSkin;
        }

        public static Color GetProductColor(IProductInfo product)
        {
            return GetColor(product.GetString(ProductInfoString.BackStageTopColor));
        }

        /// <summary>
        /// A null or empty style falls back to the border color, and any unrecognised style falls
        /// back to the tab shadow color. Matches ignore case, so the uppercased style from
        /// LoadLocalizedBanner still matches.
        /// </summary>
        public static Color GetColor(string style)
        {
            if (String.IsNullOrEmpty(style))
            {
                var visualStyle = ServiceManager.VisualStyle;
                return (visualStyle.GetColor(SkinColors.DXBackStageBorderColor));
            }

            if (style.Equals(ResourceStrings.GetString(10562), StringComparison.InvariantCultureIgnoreCase))
            {
                var visualStyle = ServiceManager.VisualStyle;
                return (visualStyle.GetColor(SkinColors.DXBackStageSeparatorColor));
            }

            if (style.Equals(ResourceStrings.GetString(10572), StringComparison.InvariantCultureIgnoreCase))
            {
                var visualStyle = ServiceManager.VisualStyle;
                return (visualStyle.GetColor(SkinColors.DXBackStageBorderColor));
            }

            if (style.Equals(ResourceStrings.GetString(10582), StringComparison.InvariantCultureIgnoreCase))
            {
                var visualStyle = ServiceManager.VisualStyle;
                return visualStyle.GetColor(SkinColors.DXBackStageTextColor);
            }
            return ServiceManager.VisualStyle.GetColor(SkinColors.DXBackStageTabShadowColor);
        }

    }
}
