/*
 * Exposes localized text as static string properties that all share one lazily created
 * ResourceManager. Each getter passes a literal key, spelled exactly like the property's own name,
 * together with the shared culture field to ResourceManager.GetString. No string is cached, so
 * every property read is a fresh lookup and always reflects the culture set at that moment. The
 * manager is built on the first read of any property and reused by all later reads. Culture is the
 * only setting the lookups share: while it is null each lookup follows the calling thread's
 * CurrentUICulture, and once it is assigned every later lookup uses that culture instead.
 */
using System.Resources;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
/// <summary>
///    A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
namespace Devart.SytaTor.MsSql
{
/// <summary>
/// The DebuggerNonUserCode attribute on the next line marks every member as non-user code. With
/// Just My Code enabled, stepping therefore passes over these property getters instead of entering
/// each lookup.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal class MsSqlSR
{
    /// <summary>
    /// This single manager serves every property below. It stays null until the ResourceManager
    /// getter first runs, and nothing in this class resets it afterwards.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceman;
    /// <summary>
    /// This culture is passed to every GetString call. It is null by default, which makes
    /// ResourceManager resolve each string against the current thread's CurrentUICulture at the
    /// time of that particular lookup.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;
    /// <summary>
    /// The class has only static members, so an instance carries no state. The internal constructor
    /// only allows construction from inside the assembly.
    /// </summary>
    internal MsSqlSR()
    {
    }

    /// <summary>
    ///    Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            // ReferenceEquals compares references only, so this is a plain null test. After the
            // first creation the field is non-null, and every later call skips straight to the
            // return.
            if (object.ReferenceEquals(resourceman, null))
            {
                // The base name string must match the manifest name of the embedded .resources
                // file in this assembly. If the names differ, the constructor still succeeds, but
                // the first GetString call throws MissingManifestResourceException instead of
                // returning null. Renaming the class, its namespace or its resource file therefore
                // requires this literal to be changed to match.
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Devart.SytaTor.MsSql.MsSqlSR", typeof(MsSqlSR).Assembly);
                // The manager is built into a local before it is stored, so the shared field is
                // only ever assigned a fully constructed instance.
                resourceman = temp;
            }
            // Every property getter reaches the resources through this return, so all of them read
            // from the same manager.
            return resourceman;
        }
    }

    /// <summary>
    ///    Overrides the current thread's CurrentUICulture property for all
    ///    resource lookups using this strongly typed resource class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
        // The getter returns the field unchanged, so it reports null until a culture is assigned.
        // Null here means "follow CurrentUICulture", not the invariant culture.
        get
        {
            return resourceCulture;
        }
        set
        {
            // The field is static, so one assignment changes lookups for every thread and every
            // caller, not just the current one. Strings read earlier keep their old text, because
            // only later lookups see the new value. For example, after assigning
            // CultureInfo("de-DE"), a read of DacError searches the de-DE satellite, then de, then
            // the neutral resources in this assembly. Assigning null restores per-thread
            // CurrentUICulture lookups.
            resourceCulture = value;
        }
    }

    /// <summary>
    /// All properties below follow the same pattern. GetString compares keys case-sensitively by
    /// default. If the literal and the resource entry ever differ, for example through a typo or an
    /// entry renamed on one side only, the getter quietly returns null rather than failing at
    /// compile time.
    /// </summary>
    internal static string AuthenticationSqlServer
    {
        get
        {
            return ResourceManager.GetString("AuthenticationSqlServer", resourceCulture);
        }
    }

    /// <summary>
    /// Each Authentication string is its own entry. Nothing here checks that both entries exist or
    /// that they are used together.
    /// </summary>
    internal static string AuthenticationWindows
    {
        get
        {
            return ResourceManager.GetString("AuthenticationWindows", resourceCulture);
        }
    }

    /// <summary>
    /// The three CannonSync keys share only a prefix. Each is looked up on its own, so a missing
    /// entry for one of them returns null without affecting the others.
    /// </summary>
    internal static string CannonSyncColumnSetColumn
    {
        get
        {
            return ResourceManager.GetString("CannonSyncColumnSetColumn", resourceCulture);
        }
    }

    internal static string CannonSyncComputedColumn
    {
        get
        {
            return ResourceManager.GetString("CannonSyncComputedColumn", resourceCulture);
        }
    }

    internal static string CannonSyncTimeStampColumn
    {
        get
        {
            return ResourceManager.GetString("CannonSyncTimeStampColumn", resourceCulture);
        }
    }

    /// <summary>
    /// This is the only key with the Comparison_ prefix. It is looked up exactly like the rest,
    /// with no extra handling.
    /// </summary>
    internal static string Comparison_DescribingSchemas
    {
        get
        {
            return ResourceManager.GetString("Comparison_DescribingSchemas", resourceCulture);
        }
    }

    /// <summary>
    /// Most Conversion keys come in Name and Description pairs stored as separate entries. A
    /// caption and its longer text can therefore be localized or changed independently, and reading
    /// both costs two separate lookups.
    /// </summary>
    internal static string Conversion_DataDependentDescription
    {
        get
        {
            return ResourceManager.GetString("Conversion_DataDependentDescription", resourceCulture);
        }
    }

    internal static string Conversion_DataDependentName
    {
        get
        {
            return ResourceManager.GetString("Conversion_DataDependentName", resourceCulture);
        }
    }

    internal static string Conversion_DifferentOverflowDescription
    {
        get
        {
            return ResourceManager.GetString("Conversion_DifferentOverflowDescription", resourceCulture);
        }
    }

    internal static string Conversion_DifferentOverflowName
    {
        get
        {
            return ResourceManager.GetString("Conversion_DifferentOverflowName", resourceCulture);
        }
    }

    /// <summary>
    /// The DifferentOverflowRounding variants, Date, Decimal, DecInt and FloatInt, are distinct
    /// keys. A caller chooses the variant by choosing which property to read; no property here
    /// selects between them.
    /// </summary>
    internal static string Conversion_DifferentOverflowRoundingDateDescription
    {
        get
        {
            return ResourceManager.GetString("Conversion_DifferentOverflowRoundingDateDescription", resourceCulture);
        }
    }

    internal static string Conversion_DifferentOverflowRoundingDateName
    {
        get
        {
            return ResourceManager.GetString("Conversion_DifferentOverflowRoundingDateName", resourceCulture);
        }
    }

    internal static string Conversion_DifferentOverflowRoundingDecimalDescription
    {
        get
        {
            return ResourceManager.GetString("Conversion_DifferentOverflowRoundingDecimalDescription", resourceCulture);
        }
    }

    internal static string Conversion_DifferentOverflowRoundingDecimalName
    {
        get
        {
            return ResourceManager.GetString("Conversion_DifferentOverflowRoundingDecimalName", resourceCulture);
        }
    }

    internal static string Conversion_DifferentOverflowRoundingDecIntDescription
    {
        get
        {
            return ResourceManager.GetString("Conversion_DifferentOverflowRoundingDecIntDescription", resourceCulture);
        }
    }

    internal static string Conversion_DifferentOverflowRoundingDecIntName
    {
        get
        {
            return ResourceManager.GetString("Conversion_DifferentOverflowRoundingDecIntName", resourceCulture);
        }
    }

    internal static string Conversion_DifferentOverflowRoundingFloatIntDescription
    {
        get
        {
            return ResourceManager.GetString("Conversion_DifferentOverflowRoundingFloatIntDescription", resourceCulture);
        }
    }

    internal static string Conversion_DifferentOverflowRoundingFloatIntName
    {
        get
        {
            return ResourceManager.GetString("Conversion_DifferentOverflowRoundingFloatIntName", resourceCulture);
        }
    }

    /// <summary>
    /// DifferentRounding and the DifferentOverflowRounding keys above are separate entries. Similar
    /// prefixes do not share text, and changing one entry leaves the others as they are.
    /// </summary>
    internal static string Conversion_DifferentRoundingDescription
    {
        get
        {
            return ResourceManager.GetString("Conversion_DifferentRoundingDescription", resourceCulture);
        }
    }

    internal static string Conversion_DifferentRoundingName
    {
        get
        {
            return ResourceManager.GetString("Conversion_DifferentRoundingName", resourceCulture);
        }
    }

    internal static string Conversion_DifferentSizesDescription
    {
        get
        {
            return ResourceManager.GetString("Conversion_DifferentSizesDescription", resourceCulture);
        }
    }

    internal static string Conversion_DifferentSizesName
    {
        get
        {
            return ResourceManager.GetString("Conversion_DifferentSizesName", resourceCulture);
        }
    }

    /// <summary>
    /// Conversion_Incompatible is the only Conversion key in this class without a Name or
    /// Description companion.
    /// </summary>
    internal static string Conversion_Incompatible
    {
        get
        {
            return ResourceManager.GetString("Conversion_Incompatible", resourceCulture);
        }
    }

    internal static string Conversion_IncompatibleNullabilityDescription
    {
        get
        {
            return ResourceManager.GetString("Conversion_IncompatibleNullabilityDescription", resourceCulture);
        }
    }

    internal static string Conversion_IncompatibleNullabilityName
    {
        get
        {
            return ResourceManager.GetString("Conversion_IncompatibleNullabilityName", resourceCulture);
        }
    }

    /// <summary>
    /// This getter returns the raw resource text only. Any formatting or substitution is left to
    /// the caller.
    /// </summary>
    internal static string DacError
    {
        get
        {
            return ResourceManager.GetString("DacError", resourceCulture);
        }
    }

    internal static string DatabaseDoesNotExist
    {
        get
        {
            return ResourceManager.GetString("DatabaseDoesNotExist", resourceCulture);
        }
    }

    internal static string DataComparison_StatusSchemasMapping
    {
        get
        {
            return ResourceManager.GetString("DataComparison_StatusSchemasMapping", resourceCulture);
        }
    }

    internal static string MsSqlItems
    {
        get
        {
            return ResourceManager.GetString("MsSqlItems", resourceCulture);
        }
    }

    internal static string MsSqlItemsDescription
    {
        get
        {
            return ResourceManager.GetString("MsSqlItemsDescription", resourceCulture);
        }
    }

    internal static string RestoreFailed
    {
        get
        {
            return ResourceManager.GetString("RestoreFailed", resourceCulture);
        }
    }

    /// <summary>
    /// Among the SchemaCompareWarnings keys, only CannotUpdateNulls, DataLose and RestoreDataFail
    /// have Description companions. Code that wants a description for any other warning has no
    /// property to call here.
    /// </summary>
    internal static string SchemaCompareWarnings_CannotAddForeignKey
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_CannotAddForeignKey", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_CannotAddIndex
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_CannotAddIndex", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_CannotAddPrimaryKey
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_CannotAddPrimaryKey", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_CannotAddUniqueKey
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_CannotAddUniqueKey", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_CannotAlterColumn
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_CannotAlterColumn", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_CannotAlterTable
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_CannotAlterTable", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_CannotRestoreNullValues
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_CannotRestoreNullValues", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_CannotSetNotNull
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_CannotSetNotNull", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_CannotUpdateNulls
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_CannotUpdateNulls", resourceCulture);
        }
    }

    /// <summary>
    /// A Description property reads its own entry. It does not combine its text with the matching
    /// short property, so the two can drift apart if only one of them is edited.
    /// </summary>
    internal static string SchemaCompareWarnings_CannotUpdateNullsDescription
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_CannotUpdateNullsDescription", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_DataLose
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_DataLose", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_DataLoseDescription
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_DataLoseDescription", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_DataMayNotBeRestored
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_DataMayNotBeRestored", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_InconsistentCollation
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_InconsistentCollation", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_InconsistentColumnAttributes
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_InconsistentColumnAttributes", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_InconsistentDefault
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_InconsistentDefault", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_InconsistentIdentity
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_InconsistentIdentity", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_InconsistentTableAttributes
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_InconsistentTableAttributes", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_RestoreDataFail
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_RestoreDataFail", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_RestoreDataFailDescription
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_RestoreDataFailDescription", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_ScriptMayFail
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_ScriptMayFail", resourceCulture);
        }
    }

    internal static string SchemaCompareWarnings_TableRebuild
    {
        get
        {
            return ResourceManager.GetString("SchemaCompareWarnings_TableRebuild", resourceCulture);
        }
    }

    /// <summary>
    /// The SchemaComparison keys are looked up exactly like the warning keys. Any grouping of them
    /// into categories happens in the calling code, not here.
    /// </summary>
    internal static string SchemaComparison_AlterAssemblyDropCreate
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_AlterAssemblyDropCreate", resourceCulture);
        }
    }

    /// <summary>
    /// The two Category keys sit among the option keys but are ordinary entries, with no link to
    /// the option properties around them.
    /// </summary>
    internal static string SchemaComparison_CategoryBehavior
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_CategoryBehavior", resourceCulture);
        }
    }

    internal static string SchemaComparison_CategoryIgnore
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_CategoryIgnore", resourceCulture);
        }
    }

    internal static string SchemaComparison_CompareCertificatesKeys
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_CompareCertificatesKeys", resourceCulture);
        }
    }

    internal static string SchemaComparison_ForceColumnOrder
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_ForceColumnOrder", resourceCulture);
        }
    }

    internal static string SchemaComparison_IgnoreCase
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_IgnoreCase", resourceCulture);
        }
    }

    internal static string SchemaComparison_IgnoreCheckConstraints
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_IgnoreCheckConstraints", resourceCulture);
        }
    }

    internal static string SchemaComparison_IgnoreCollations
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_IgnoreCollations", resourceCulture);
        }
    }

    internal static string SchemaComparison_IgnoreComments
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_IgnoreComments", resourceCulture);
        }
    }

    internal static string SchemaComparison_IgnoreDefaultConstraints
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_IgnoreDefaultConstraints", resourceCulture);
        }
    }

    internal static string SchemaComparison_IgnoreExtendedProperties
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_IgnoreExtendedProperties", resourceCulture);
        }
    }

    internal static string SchemaComparison_IgnoreFilegroupsPartitionSchemes
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_IgnoreFilegroupsPartitionSchemes", resourceCulture);
        }
    }

    internal static string SchemaComparison_IgnoreForeignKeys
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_IgnoreForeignKeys", resourceCulture);
        }
    }

    internal static string SchemaComparison_IgnoreIdentitySeedIncrementValues
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_IgnoreIdentitySeedIncrementValues", resourceCulture);
        }
    }

    internal static string SchemaComparison_IgnoreIndexes
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_IgnoreIndexes", resourceCulture);
        }
    }

    internal static string SchemaComparison_IgnorePermissions
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_IgnorePermissions", resourceCulture);
        }
    }

    internal static string SchemaComparison_IgnorePrimaryKeys
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_IgnorePrimaryKeys", resourceCulture);
        }
    }

    internal static string SchemaComparison_IgnoreStatistics
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_IgnoreStatistics", resourceCulture);
        }
    }

    internal static string SchemaComparison_IgnoreUniqueKeys
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_IgnoreUniqueKeys", resourceCulture);
        }
    }

    internal static string SchemaComparison_IgnoreWhiteSpace
    {
        get
        {
            return ResourceManager.GetString("SchemaComparison_IgnoreWhiteSpace", resourceCulture);
        }
    }

    /// <summary>
    /// This getter is laid out differently from the others, but it follows the same pattern: the
    /// key matches the property name, and the lookup uses the shared culture.
    /// </summary>
    internal static string ServerNamesBrowseItem {
        get {
            return ResourceManager.GetString("ServerNamesBrowseItem", resourceCulture);
        }
    }

    internal static string SqlFormatterCmdText
    {
        get
        {
            return ResourceManager.GetString("SqlFormatterCmdText", resourceCulture);
        }
    }

    internal static string SqlFormatterCmdToolTip
    {
        get
        {
            return ResourceManager.GetString("SqlFormatterCmdToolTip", resourceCulture);
        }
    }

    /// <summary>
    /// A key that is missing yields null. If the neutral resources cannot be found at all, however,
    /// this getter and every other one throws MissingManifestResourceException on first use.
    /// </summary>
    internal static string UnknownDatabase
    {
        get
        {
            return ResourceManager.GetString("UnknownDatabase", resourceCulture);
        }
    }

    /// <summary>
    /// UpdateNullValues and SchemaCompareWarnings_CannotUpdateNulls have similar names but are
    /// different entries. Editing one does not change the text returned by the other.
    /// </summary>
    internal static string UpdateNullValues
    {
        get
        {
            return ResourceManager.GetString("UpdateNullValues", resourceCulture);
        }
    }

    /// <summary>
    /// Culture fallback for a lookup ends at the neutral resources. A string missing from a
    /// satellite therefore appears in the neutral language rather than as null, and null is
    /// returned only when the neutral resources lack the key too.
    /// </summary>
    internal static string UpdateNullValuesDescription
    {
        get
        {
            return ResourceManager.GetString("UpdateNullValuesDescription", resourceCulture);
        }
    }
}
}
