/*
 * Holds three fixed GUIDs, one each for editor options, the command set and the package.
 */
using System;

namespace Identifiers {
	static class PackageGuids {
		public static readonly Guid EditorOptionsGuid = new Guid( "{84F96DFF-6A15-4A59-89E5-4C5A184479FE}" );
		public static readonly Guid CommandSetGuid = new Guid( "{D99C37A0-46DA-4897-B4F0-36C0C02AB2B0}" );
		public static readonly Guid PackageGuid = new Guid( "{28FA5BC3-03B5-4A74-91D8-F5F6218EC19B}" );
	}
}
