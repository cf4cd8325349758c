/*
 * Holds fixed English message templates whose {0} and {1} placeholders are filled by string.Format
 * with the failing name or argument.
 */
namespace Devart.SytaTor.Utils
{
    internal class ContentRes
    {
        public const string DatabaseProvider_LoadFailed = "Failed to load database provider for {0}.";
        public const string OptionProvider_UnknownOptionPage = "Unknown option page \"{0}\".";
        public const string OptionProvider_UnknownOptionGroup = "Unknown option group \"{0}\".";
        public const string PropertyProvider_UnknownProperty = "Unknown property name \"{0}\".";
        public const string InvalidArgument = "Invalid argument \"{0}\" in method \"{1}\".";

        /// <summary>
        /// The private constructor keeps the class from being instantiated, so the constants are
        /// read through the type name.
        /// </summary>
        private ContentRes()
        {
        }
    }
}
