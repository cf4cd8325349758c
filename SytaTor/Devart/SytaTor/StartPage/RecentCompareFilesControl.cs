/*
 * Shows recently used comparison documents as owner-drawn list items, each parsed from its XML
 * file into a summary of its source and target. FileStruct.Load reads the Properties, Source and
 * Target sections in a fixed order, resolving a database provider first so connection strings can
 * be split into server names; files that fail to parse yield null and are skipped. LoadFilesTopics
 * walks the recent-file list, filters by RecentFileExtension, stops at maxCount from the Shell
 * options, and adds a placeholder item when nothing qualifies. PaintItem and GetRealItemSize share
 * the padding constants and the tallest icon height, so measured and drawn heights agree.
 * Recent-list changes refill the list at once when the control can take focus; otherwise a
 * one-second timer performs the deferred refill.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Windows.Forms;
using Devart.SytaTor.Snapshot;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Common.Utils;
using Devart.Shell.Utils;
using System.IO;
using System.Reflection;
using DbConnectionStringBuilder = System.Data.Common.DbConnectionStringBuilder;
using Devart.Common;
using System.ComponentModel;

namespace Devart.SytaTor.StartPage
{
	internal class RecentCompareFilesControl : ContentListBox, IContentControl
	{
		/// <summary>
		/// Holds the image and label for one category. GetCategory builds it once per category id
		/// and reuses it on later paints.
		/// </summary>
		private class CategoryCache
		{
			public Guid CategoryId { get; private set; }

			public Image CategoryImage { get; private set; }

			public string CategoryString { get; private set; }

			public CategoryCache(Guid categoryId, Image categoryImage, string categoryString)
			{
				CategoryId = categoryId;
				CategoryImage = categoryImage;
				CategoryString = categoryString;
			}
		}

		/// <summary>
		/// Load maps any Type attribute it does not recognise to Database. Unknown is the starting
		/// value of a parsed FileStruct and makes IsValid false. Empty marks the placeholder item
		/// shown when the recent list has nothing to offer.
		/// </summary>
		internal enum StorageType
		{
			Unknown,
			Database,
			Project,
			Snapshot,
			Backup,
			VersionControl,
			Empty,
			ScriptsFolder,
			SourceControl,
			SourceControlSystem
		}

		/// <summary>
		/// One list item: the file name and directory shown as header and path, each side's
		/// connection and database text, optional category ids, and the moniker used to open the
		/// document. Load fills it from a comparison file, and the four-argument constructor builds
		/// the placeholder.
		/// </summary>
		internal sealed class FileStruct
		{
			/// <summary>
			/// Load matches CompareDocument, Properties, Source, Target and DatabaseProvider
			/// ignoring case. LoadSettings and the mapping scan match tag names case-sensitively.
			/// </summary>
			private const string XmlTagCompareDocument = "CompareDocument";
			private const string XmlTagProperties = "Properties";
			private const string XmlTagSource = "Source";
			private const string XmlTagTarget = "Target";
			private const string XmlTagConnectionString = "ConnectionString";
			private const string XmlTagDatabaseProvider = "DatabaseProvider";
			private const string XmlTagSchema = "Schema";
			private const string XmlTagPath = "Path";
			private const string XmlAttrType = "Type";
			private const string XmlTagCategoty = "Category";
			private const string XmlTagBackup = "BackupName";
			private const string XmlTagFile = "File";
			private const string XmlTagConnection = "Connection";
			private const string XmlTagTfsConnection = "TfsConnection";
			private const string XmlTagWorkingFolder = "WorkingFolder";
			private const string XmlTagIsLocal = "IsLocal";
			private const string XmlTagRevision = "Revision";
			private const string XmlTagMapping = "Mapping";
			private const string XmlTagSchemas = "Schemas";
			private const string XmlTagObject = "Object";
			private const string XmlAttrSourceName = "SourceName";
			private const string XmlAttrTargetName = "TargetName";
			private const string XmlAttrIncluded = "Included";
			private const string Database = "Database";
			private const string Project = "Project";
			private const string Snapshot = "Snapshot";
			private const string Backup = "Backup";
			private const string VersionControl = "VersionControl";
			/// <summary>
			/// Connection-string keys tried for the server name, in this order of preference, with
			/// Port appended when present.
			/// </summary>
			private const string DataSource = "Data Source";
			private const string Server = "Server";
			private const string Host = "Host";
			private const string Port = "Port";

			/// <summary>
			/// Full path of the comparison file, passed to the document service on click. The
			/// placeholder has none, so OnItemClicked ignores it.
			/// </summary>
			public string Moniker { get; set; }

			public string FilePath { get; set; }

			public string FileName { get; set; }

			/// <summary>
			/// Per side, this holds a server name with an optional ":port", a backup name, or a
			/// snapshot file name without extension, depending on which settings element was read
			/// last.
			/// </summary>
			public string ConnectionFrom { get; set; }

			public string ConnectionTo { get; set; }

			public Guid SourceCategory { get; set; }

			public Guid TargetCategory { get; set; }

			/// <summary>
			/// Per side, this holds a schema name, a snapshot's database name, or the single schema
			/// mapping, plus a revision suffix for version-control sources.
			/// </summary>
			public string SourceDatabase { get; set; }

			public string TargetDatabase { get; set; }

			/// <summary>
			/// When non-null, PaintItem draws this instead of its default "Database" or "Revision"
			/// label. Only the schema-mapping fallback in Load sets it.
			/// </summary>
			public string SourceDatabaseTitle { get; set; }

			public string TargetDatabaseTitle { get; set; }

			/// <summary>
			/// The file's last write time formatted with the current culture. PaintItem draws it
			/// right-aligned on the header line.
			/// </summary>
			public string LastModifiedString { get; set; }

			public DateTime LastModified { get; set; }

			public ISnapshotInfo SourceSnapshotInfo { get; set; }

			public ISnapshotInfo TargetSnapshotInfo { get; set; }

			public StorageType SourceType { get; set; }

			public StorageType TargetType { get; set; }

			/// <summary>
			/// Requires both sides typed, a file name and directory, and at least one of the four
			/// connection or database strings. For example, a file whose Source and Target give no
			/// connection string, path, backup or schema fails, unless exactly one schema mapping
			/// supplies names.
			/// </summary>
			internal bool IsValid
			{
				get
				{
					return SourceType != StorageType.Unknown
						&& TargetType != StorageType.Unknown
						&& !string.IsNullOrEmpty(FileName)
						&& !string.IsNullOrEmpty(FilePath)
						&& (!string.IsNullOrEmpty(ConnectionFrom)
						|| !string.IsNullOrEmpty(ConnectionTo)
						|| !string.IsNullOrEmpty(SourceDatabase)
						|| !string.IsNullOrEmpty(TargetDatabase));
				}
			}

			/// <summary>
			/// Both sides start as Unknown, so a struct whose Source or Target was never read fails
			/// IsValid.
			/// </summary>
			public FileStruct()
			{
				SourceType = StorageType.Unknown;
				TargetType = StorageType.Unknown;
			}

			/// <summary>
			/// Placeholder constructor: infoHeader is drawn on the header line and description on
			/// the path line. Moniker stays null, so clicking the item does nothing.
			/// </summary>
			public FileStruct(StorageType sourceType, StorageType targetType, string infoHeader, string description)
			{
				SourceType = sourceType;
				TargetType = targetType;
				FileName = infoHeader;
				FilePath = description;
			}

			/// <summary>
			/// Returns null for a missing file, a root other than CompareDocument, a first child
			/// other than Properties, an unresolved provider, a misplaced Source or Target, or a
			/// result that fails IsValid. XmlException and InvalidOperationException also give
			/// null; other exceptions propagate to the caller.
			/// </summary>
			internal static FileStruct Load(ISnapshotInfoReader snapshotHelper, string filePath)
			{
				if (!File.Exists(filePath)) return null;
				FileStruct tempStruct = new FileStruct();
				tempStruct.Moniker = filePath;
				tempStruct.FileName = Path.GetFileName(filePath);
				tempStruct.FilePath = Path.GetDirectoryName(filePath);
				tempStruct.LastModifiedString = File.GetLastWriteTime(filePath).ToString();

				XmlReader subReader = null;
				XmlTextReader reader = null;

				try
				{
					reader = new XmlTextReader(new StreamReader(filePath));
					// With whitespace nodes suppressed, each Read lands on the next element, and
					// the Read-then-compare-name sequence below depends on that.
					reader.WhitespaceHandling = WhitespaceHandling.None;
					reader.MoveToContent();

					if (string.Compare(reader.Name, XmlTagCompareDocument, StringComparison.OrdinalIgnoreCase) != 0)
						return null;

					// Moves from the root to its first child, which must be Properties.
					reader.Read();
					if (string.Compare(reader.Name, XmlTagProperties, StringComparison.OrdinalIgnoreCase) != 0)
						return null;

					IDatabaseProvider provider = null;
					// An empty Properties element skips the provider lookup, leaving provider null
					// and failing the load. Closing a subtree reader leaves the outer reader on
					// the element's end tag, so the next Read reaches the following sibling.
					if (!reader.IsEmptyElement && ((subReader = reader.ReadSubtree()) != null))
					{
						provider = LoadProvider(reader);
						subReader.Close();
						subReader = null;
					}

					// The provider is needed later by ReadConnectionString to create a connection
					// string builder of the right kind.
					if (provider == null)
						return null;

					reader.Read();
					if (string.Compare(reader.Name, XmlTagSource, StringComparison.OrdinalIgnoreCase) != 0)
						return null;

					if (!reader.IsEmptyElement && ((subReader = reader.ReadSubtree()) != null))
					{
						// Positions the subtree reader on the Source element itself so
						// LoadStorageType can read its Type attribute.
						subReader.MoveToContent();
						tempStruct.SourceType = LoadStorageType(subReader);

						if (tempStruct.SourceType == StorageType.Empty)
						{
							return null;
						}
						// Consumes the rest of the Source subtree and fills the source-side
						// fields.
						LoadSettings(snapshotHelper, subReader, tempStruct, true, provider);
						subReader.Close();
						subReader = null;
					}

					// Target is handled like Source, with the side flag false.
					reader.Read();
					if (string.Compare(reader.Name, XmlTagTarget, StringComparison.OrdinalIgnoreCase) != 0)
						return null;

					if (!reader.IsEmptyElement && ((subReader = reader.ReadSubtree()) != null))
					{
						subReader.MoveToContent();
						tempStruct.TargetType = LoadStorageType(subReader);
						LoadSettings(snapshotHelper, subReader, tempStruct, false, provider);

						if (tempStruct.TargetType == StorageType.Empty)
						{
							return null;
						}
						subReader.Close();
						subReader = null;
					}

					// When neither side produced a database or schema name, this scans the rest of
					// the document for the first Mapping element and its first Schemas child. It
					// collects SourceName/TargetName pairs from Object elements that carry both
					// names and are not excluded.
					if (string.IsNullOrEmpty(tempStruct.SourceDatabase)
						&& string.IsNullOrEmpty(tempStruct.TargetDatabase))
					{
						List<KeyValuePair<string, string>> schemaMappings = new List<KeyValuePair<string, string>>();
						while (reader.Read())
						{
							if (reader.Name == XmlTagMapping && reader.NodeType == XmlNodeType.Element)
							{
								// The depth loops keep each scan inside the current element. The
								// breaks stop after the first Schemas inside the first Mapping.
								int mappingDepth = reader.Depth;
								while (reader.Read() && reader.Depth > mappingDepth)
								{
									if (reader.Name == XmlTagSchemas && reader.NodeType == XmlNodeType.Element)
									{
										int schemasDepth = reader.Depth;
										while (reader.Read() && reader.Depth > schemasDepth)
										{
											if (reader.Name == XmlTagObject && reader.NodeType == XmlNodeType.Element)
											{
												string source = null;
												if (reader.MoveToAttribute(XmlAttrSourceName))
													source = reader.Value;
												string target = null;
												if (reader.MoveToAttribute(XmlAttrTargetName))
													target = reader.Value;
												// A missing Included attribute counts as included.
												// bool.TryParse sets its result to false on failure,
												// so Included="True" keeps a pair, while
												// Included="yes" drops it just like "false".
												bool included = true;
												if (reader.MoveToAttribute(XmlAttrIncluded))
													bool.TryParse(reader.Value, out included);
												if (included && !string.IsNullOrEmpty(source) && !string.IsNullOrEmpty(target))
													schemaMappings.Add(new KeyValuePair<string, string>(source, target));
											}
										}
										break;
									}
								}
								break;
							}
						}

						// With exactly one pair, its names are shown under a "Schema:" label. With
						// none or several, only the titles change to the multiple-schemas text,
						// and the databases stay empty, so IsValid then rests on the connection
						// strings.
						if (schemaMappings.Count == 1)
						{
							tempStruct.SourceDatabase = schemaMappings[0].Key;
							tempStruct.TargetDatabase = schemaMappings[0].Value;
							tempStruct.SourceDatabaseTitle = GlossaryRes.Schema + ":";
							tempStruct.TargetDatabaseTitle = GlossaryRes.Schema + ":";
						}
						else
						{
							tempStruct.SourceDatabaseTitle = SR.MultipleSchemas;
							tempStruct.TargetDatabaseTitle = SR.MultipleSchemas;
						}
					}

					// An invalid result falls through to the final return null.
					if (tempStruct.IsValid)
					{
						return tempStruct;
					}
				}
				catch (Exception ex)
				{
					// Only parse and reader-state failures are turned into null; any other
					// exception is rethrown unchanged.
					if (ex is XmlException || ex is InvalidOperationException)
					{
						return null;
					}
					else
					{
						throw;
					}
				}
				finally
				{
					// subReader is still open here when a return happened inside a Source or
					// Target block.
					if (subReader != null) subReader.Close();
					if (reader != null) reader.Close();
				}
				return null;
			}

			/// <summary>
			/// Scans forward to the DatabaseProvider element and looks up its text in the provider
			/// service. A MessageException from the lookup, or reaching the end of input, gives
			/// null.
			/// </summary>
			private static IDatabaseProvider LoadProvider(XmlReader reader)
			{
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element && string.Compare(reader.Name, XmlTagDatabaseProvider, StringComparison.OrdinalIgnoreCase) == 0)
					{
						try
						{
							return ServiceManager.GetService<IDatabaseProviderService>()[reader.ReadString()];
						}
						catch (MessageException)
						{
							break;
						}
					}
				}
				return null;
			}

			/// <summary>
			/// Reads the Type attribute, then returns to the element so the caller's following
			/// Reads walk its children. A missing attribute, "Database" or any unmatched value
			/// gives Database. The match is case-sensitive.
			/// </summary>
			private static StorageType LoadStorageType(XmlReader reader)
			{
				string typeValue = string.Empty;
				if (reader.HasAttributes && reader.MoveToAttribute(XmlAttrType))
				{
					typeValue = reader.Value;
					reader.MoveToElement();
				}

				switch (typeValue)
				{
					case Project:
						return StorageType.Project;
					case Snapshot:
						return StorageType.Snapshot;
					case Backup:
						return StorageType.Backup;
					case VersionControl:
						return StorageType.VersionControl;
					default:
						return StorageType.Database;
				}
			}

			/// <summary>
			/// Dispatches every element in one side's subtree to fill that side's fields. Later
			/// elements overwrite earlier ones; for example, Path and File both call
			/// ReadSnapShotInfo, and the last one read wins. A Connection element marks the side as
			/// version control, so later File names are joined to its working folder and the
			/// database text gets a revision suffix.
			/// </summary>
			private static void LoadSettings(ISnapshotInfoReader snapshotHelper, XmlReader reader, FileStruct tempStruct, bool source, IDatabaseProvider provider)
			{
				string correctPath = null;
				bool tfsSnapshot = false;
				// The suffix defaults to the latest-revision text in parentheses. IsLocal replaces
				// it with the local-copy text, and Revision replaces it with the element's text
				// formatted through StudioSR.SpecifiedRevision.
				string stDefaultRevision = string.Format(" ({0})", StudioSR.LatestRevision);
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						switch (reader.Name)
						{
							case XmlTagConnectionString:
								ReadConnectionString(reader, tempStruct, source, provider);
								break;
							case XmlTagSchema:
								if (source)
								{
									tempStruct.SourceDatabase = reader.ReadString();
								}
								else
								{
									tempStruct.TargetDatabase = reader.ReadString();
								}
								break;
							case XmlTagPath:
								correctPath = reader.ReadString();
								ReadSnapShotInfo(snapshotHelper, correctPath, tempStruct, source);
								break;
							case XmlTagCategoty:
								if (source)
								{
									// Malformed text makes the Guid constructor throw
									// FormatException, which is not among the exceptions Load
									// turns into null.
									tempStruct.SourceCategory = new Guid(reader.ReadString());
								}
								else
								{
									tempStruct.TargetCategory = new Guid(reader.ReadString());
								}
								break;
							case XmlTagBackup:
								// Steps onto the element's child node, so Value is the backup name
								// text.
								reader.Read();
								if (source)
								{
									tempStruct.ConnectionFrom = reader.Value;
								}
								else
								{
									tempStruct.ConnectionTo = reader.Value;
								}
								break;
							case XmlTagFile:
								// After a Connection element, File is resolved relative to the
								// working folder; otherwise its text is used as the path directly.
								ReadSnapShotInfo(snapshotHelper, tfsSnapshot && correctPath != null ? Path.Combine(correctPath, reader.ReadString()) : reader.ReadString(), tempStruct, source);
								break;
							case XmlTagConnection:
								correctPath = ReadVersionControlConnectionString(reader, tempStruct, source);
								tfsSnapshot = true;
								break;
							case XmlTagIsLocal:
								stDefaultRevision = string.Format(" ({0})", StudioSR.LocalCopy);
								break;
							case XmlTagRevision:
								stDefaultRevision = string.Format(" ({0})", string.Format(StudioSR.SpecifiedRevision, reader.ReadString()));
								break;
						}
					}
				}
				// Appending to a null database string yields just the suffix, so a version-control
				// side with no database name shows only the revision text.
				if (tfsSnapshot)
				{
					if (source)
					{
						tempStruct.SourceDatabase += stDefaultRevision;
					}
					else
					{
						tempStruct.TargetDatabase += stDefaultRevision;
					}
				}
			}

			/// <summary>
			/// Reads forward until a node named Connection, its end tag, and returns the last
			/// WorkingFolder text found, or null if there was none.
			/// </summary>
			private static string ReadVersionControlConnectionString(XmlReader reader, FileStruct tempStruct, bool source)
			{
				string path = null;
				while (reader.Read() && reader.Name != XmlTagConnection)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						if (reader.Name == XmlTagTfsConnection)
						{
							reader.MoveToContent();
						}
						else if (reader.Name == XmlTagWorkingFolder)
						{
							path = reader.ReadString();
						}
					}
				}
				return path;
			}

			/// <summary>
			/// The connection label is the file name without extension even when the file is
			/// missing; for example, "C:\snaps\Prod.snap" gives "Prod". The database name is set
			/// only when the file exists and the reader returns snapshot info.
			/// </summary>
			private static void ReadSnapShotInfo(ISnapshotInfoReader snapHelper, string path, FileStruct tempStruct, bool source)
			{
				if (source)
				{
					tempStruct.ConnectionFrom = Path.GetFileNameWithoutExtension(path);
				}
				else
				{
					tempStruct.ConnectionTo = Path.GetFileNameWithoutExtension(path);
				}
				if (!File.Exists(path))
					return;

				if (source)
				{
					tempStruct.SourceSnapshotInfo = snapHelper.ReadSnapshotInfo(path);
					if (tempStruct.SourceSnapshotInfo == null)
					{
						return;
					}
					tempStruct.SourceDatabase = tempStruct.SourceSnapshotInfo.DatabaseName;
				}
				else
				{
					tempStruct.TargetSnapshotInfo = snapHelper.ReadSnapshotInfo(path);
					if (tempStruct.TargetSnapshotInfo == null)
					{
						return;
					}
					tempStruct.TargetDatabase = tempStruct.TargetSnapshotInfo.DatabaseName;
				}
			}

			/// <summary>
			/// The provider, used as an IFactory, creates a DbConnectionStringBuilder. The server
			/// is taken from Data Source, then Server, then Host, and Port is appended:
			/// "Host=db1;Port=3306" gives "db1:3306". With no server key, Convert.ToString(null)
			/// yields an empty string. Parse errors are traced and leave the side's field
			/// unchanged.
			/// </summary>
			private static void ReadConnectionString(XmlReader reader, FileStruct tempStruct, bool source, IDatabaseProvider provider)
			{
				DbConnectionStringBuilder connectionStringBuilder = (DbConnectionStringBuilder)((IFactory)provider).CreateObject(XmlTagConnectionString);
				try
				{
					connectionStringBuilder.ConnectionString = reader.ReadString();
					object server;
					if (!connectionStringBuilder.TryGetValue(DataSource, out server))
					{
						if (!connectionStringBuilder.TryGetValue(Server, out server))
						{
							connectionStringBuilder.TryGetValue(Host, out server);
						}
					}
					object port;
					string serverName = Convert.ToString(server);
					if (connectionStringBuilder.TryGetValue(Port, out port))
					{
						serverName += string.Format(":{0}", port);
					}
					if (source)
					{
						tempStruct.ConnectionFrom = serverName;
					}
					else
					{
						tempStruct.ConnectionTo = serverName;
					}
				}
				catch (ArgumentException arx)
				{
					Tracer.WriteException(arx);
				}
				catch (NotSupportedException ns)
				{
					Tracer.WriteException(ns);
				}
			}
		}
		private const int maxDataWidth = 200;
		/// <summary>
		/// Pixel paddings used by both PaintItem and GetRealItemSize; changing one without the
		/// other makes drawn content overflow the measured item height.
		/// </summary>
		private const int paddingVertical = 5;
		private const int paddingHorisontal = 5;
		private const int paddingBottom = 15;

		/// <summary>
		/// End colors of the delimiter gradient. UpdateGraphicObjects resets them to BackColor so
		/// the line fades into the background at both ends.
		/// </summary>
		private Color leftCornerColor = Color.White;
		private Color rightCornerColor = Color.White;
		private int imagePadding = 10;
		/// <summary>
		/// GetMinSize recomputes the width and replaces the height with MinimumSize.Height.
		/// </summary>
		private Size minSize = new Size(1000, 300);

		private RecentCompareFilesControlAppearance appearance;
		private IFrameControl frame;

		private SolidBrush brushHeader;
		private SolidBrush brushDesc;
		private SolidBrush brushParamName;
		private SolidBrush brushParamValue;

		private Pen penSelectionBorder;
		private SolidBrush brushSelection;

		private Image databaseImage;
		private Image snapshotImage;
		private Image backupImage;
		private Image versionControlImage;
		private Image projectImage;
		private Image arrowImage;
		private StringFormat formatData;
		private StringFormat formatFilePath;

		/// <summary>
		/// The tallest and widest of the database, snapshot and backup icons. They fix the icon row
		/// height and the icon column width for every item.
		/// </summary>
		private int maxImageHeight;
		private int maxImageWidth;

		/// <summary>
		/// Monikers opened by a click whose document windows have not appeared yet. WindowCreated
		/// stays subscribed while this list is non-empty.
		/// </summary>
		private IList<string> openingDocuments;

		private ISnapshotInfoReader snapshotHelper;
		private ICategoryService categoryService;
		/// <summary>
		/// Only successful lookups are stored, so an unresolved category is looked up again on each
		/// paint.
		/// </summary>
		private Dictionary<Guid, CategoryCache> categoriesCache;
		private System.Windows.Forms.Timer updateTimer;

		/// <summary>
		/// Set when the recent list changed while the control could not take focus. The timer tick
		/// performs the deferred refill and Fill clears the flag.
		/// </summary>
		private bool requiresReFill;
		/// <summary>
		/// Upper bound on listed items, read from the Shell option MruItemsCount.
		/// </summary>
		private int maxCount;

		public event EventHandler ContentResized;

		/// <summary>
		/// Falls back to a default appearance when none is given, resolves the snapshot reader only
		/// if the container registers one, loads icons from the entry assembly, then hooks
		/// recent-list changes and option changes.
		/// </summary>
		public RecentCompareFilesControl(IIocContainer container, RecentCompareFilesControlAppearance appearance)
			: base()
		{

			if (appearance == null)
			{
				appearance = new RecentCompareFilesControlAppearance();
			}

			if (container.IsRegistered<ISnapshotInfoReader>())
			{
				snapshotHelper = container.Resolve<ISnapshotInfoReader>();
			}

			// The Appearance setter creates the brushes and pens that PaintItem needs, so it must
			// run before any painting.
			this.Appearance = appearance;
			this.openingDocuments = new List<string>();
			this.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.WatchMouseMovement = true;
			this.Size = new Size(250, 300);
			this.OpenLinksByDefault = true;

			this.formatFilePath = new StringFormat();
			formatFilePath.Trimming = StringTrimming.EllipsisPath;
			formatFilePath.FormatFlags = StringFormatFlags.NoWrap;

			this.formatData = new StringFormat();
			formatData.Trimming = StringTrimming.EllipsisCharacter;
			formatData.FormatFlags = StringFormatFlags.NoWrap;

			Assembly ass = Assembly.GetEntryAssembly();

			maxImageHeight = 0;
			databaseImage = MiscUtils.GetBitmap(ass, "database.png");
			backupImage = MiscUtils.GetBitmap(ass, "backup.png");
			versionControlImage = MiscUtils.GetBitmap(ass, "version_control.png");
			projectImage = MiscUtils.GetBitmap(ass, "project.png");
			arrowImage = MiscUtils.GetBitmap(ass, "arrow.png");

			// Measures the icon sizes only after all the icons used in the comparison have been
			// loaded.
			maxImageHeight = databaseImage.Height;
			snapshotImage = MiscUtils.GetBitmap(ass, "snapshot.png");

			if (snapshotImage.Height > maxImageHeight)
				maxImageHeight = snapshotImage.Height;
			if (backupImage.Height > maxImageHeight)
				maxImageHeight = backupImage.Height;

			maxImageWidth = databaseImage.Width;
			if (snapshotImage.Width > maxImageWidth)
				maxImageWidth = snapshotImage.Width;
			if (backupImage.Width > maxImageWidth)
				maxImageWidth = backupImage.Width;

			this.categoriesCache = new Dictionary<Guid, CategoryCache>();
			AdviseRecentEvents();
			UpdateMaxCount();
			ServiceManager.Options.OptionsChanged += Options_OptionsChanged;
		}

		/// <summary>
		/// Unhooks ListChanged only when the document service is loaded and exposes a recent-file
		/// list, matching where AdviseRecentEvents subscribed. The timer exists only if that
		/// subscription happened.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				formatData.Dispose();
				formatFilePath.Dispose();
				brushHeader.Dispose();
				brushDesc.Dispose();
				brushParamName.Dispose();
				brushParamValue.Dispose();
				var rfp = ServiceManager.IsServiceLoaded(typeof(IDocumentService)) && ServiceManager.Documents is IRecentFileProvider ?
					ServiceManager.Documents as IRecentFileProvider : null;
				if (rfp != null)
				{
					rfp.ListChanged -= documents_ListChanged;
				}
				if (updateTimer != null)
				{
					updateTimer.Dispose();
					updateTimer = null;
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Reading this property calls GetMinSize, which refills the item list as a side effect.
		/// </summary>
		public Size MinimalSize
		{
			get
			{
				return new Size(GetMinSize(), this.minSize.Height);
			}
		}

		public RecentCompareFilesControlAppearance Appearance
		{
			get
			{
				return this.appearance;
			}
			set
			{
				this.appearance = value;
				UpdateGraphicObjects(appearance);
				Invalidate();
			}
		}

		public string RecentFileExtension { get; set; }

		public IFrameControl Frame
		{
			get { return this.frame; }
			set { this.frame = value; }
		}

		/// <summary>
		/// Rebuilds the items from the recent list and clears any pending deferred refill.
		/// </summary>
		public void Fill()
		{
			ReloadItems();
			this.requiresReFill = false;
		}

		/// <summary>
		/// Item width excludes the vertical scrollbar when it is shown. Height comes from
		/// GetRealItemSize, so it matches what PaintItem lays out.
		/// </summary>
		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			if (e.Graphics != null && e.Index >= 0 && e.Index < Items.Count)
			{
				int itemWidth = this.Width - (this.ScrollInfo.VScrollVisible ? SystemInformation.VerticalScrollBarWidth : 0);
				Size itemSize = GetRealItemSize(e.Index, itemWidth);
				e.ItemHeight = itemSize.Height;
				e.ItemWidth = itemWidth;
			}
		}

		/// <summary>
		/// Lays out a header line with the file name and the right-aligned last-modified text, the
		/// path below it, then a row that runs from source labels and values, to the source icon,
		/// the centered arrow, the target icon, and the target labels and values.
		/// </summary>
		protected override void PaintItem(DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle rec = e.Bounds;

			// The last item stretches to the control's bottom so the frame background also covers
			// the empty area below the list.
			if (e.Index == Items.Count - 1)
			{
				rec.Height = this.Height - rec.Top;
			}

			if (frame != null)
				frame.DrawBackground(this, g, rec, Point.Empty);

			FileStruct fileStruct = (FileStruct)Items[e.Index];

			string filePath = fileStruct.FilePath;
			string fileName = fileStruct.FileName;
			string connectionTo = fileStruct.ConnectionTo;
			string connectionFrom = fileStruct.ConnectionFrom;
			string targetDatabase = fileStruct.TargetDatabase;
			string sourceDatabase = fileStruct.SourceDatabase;

			int widthNames = rec.Width - (this.ScrollInfo.VScrollVisible ? SystemInformation.VerticalScrollBarWidth : 0) - paddingHorisontal * 2;

			// The last-modified text is measured first so the header width can be reduced by it,
			// and a long file name is cut with an ellipsis instead of overlapping the date.
			SizeF lastModified = g.MeasureString(StudioSR.LastModified + " " + fileStruct.LastModifiedString, this.Appearance.ItemDescriptionFont, widthNames);

			SizeF sizeHeader = GetHeaderSize(g, fileName, widthNames - (int)lastModified.Width);

			SizeF sizeFilePath = g.MeasureString(filePath, this.Appearance.ItemDescriptionFont, widthNames, formatFilePath);

			RectangleF recHeader = new RectangleF()
			{
				X = rec.Left + paddingHorisontal,
				Y = rec.Top + paddingVertical,
				Width = sizeHeader.Width,
				Height = sizeHeader.Height
			};

			RectangleF recFilePath = new RectangleF()
			{
				X = rec.Left + paddingHorisontal,
				Y = rec.Top + sizeHeader.Height + paddingVertical,
				Width = rec.Width,
				Height = sizeFilePath.Height
			};

			// The placeholder shows only its two strings, without icons, selection or delimiter.
			if (fileStruct.SourceType == StorageType.Empty && fileStruct.TargetType == StorageType.Empty)
			{
				g.DrawString(fileName, this.Appearance.ItemHeaderFont, brushHeader, recHeader, formatData);
				g.DrawString(filePath, this.Appearance.ItemDescriptionFont, brushDesc, recFilePath, formatData);
				return;
			}

			bool viewDelimiter = true;
			// The selection frame covers the header, path and icon row plus paddings. Its top two
			// thirds are filled solid and the rest with a gradient; for a frame height of 90,
			// offset is 60, giving 60 px solid and 30 px of gradient.
			if (e.Index == this.SelectedIndex)
			{
				var recFrame = new Rectangle(rec.Location, new Size(rec.Width - 1,
					(int)recFilePath.Bottom - rec.Top + maxImageHeight + paddingVertical + paddingBottom));
				int offset = recFrame.Height * 2 / 3;
				var recFrameBottom = new Rectangle(recFrame.X + 1, recFrame.Y + offset, recFrame.Width - 1, recFrame.Height - offset);
				var recFrameTop = new Rectangle(recFrame.X + 1, recFrame.Y + 1, recFrame.Width - 1, offset);

				LinearGradientBrush brushFrameBackground = new LinearGradientBrush(
					new Point(0, recFrameBottom.Top),
					new Point(0, recFrameBottom.Top + offset),
					appearance.SelectionTopColor,
					appearance.SelectionBottomColor);
				try
				{
					g.FillRectangle(brushFrameBackground, recFrameBottom);
					g.FillRectangle(brushSelection, recFrameTop);
					// A focused selection gets a dotted border instead of the delimiter line.
					if (this.Focused)
					{
						g.DrawRectangle(penSelectionBorder, recFrame);
						viewDelimiter = false;
					}
				}
				finally
				{
					brushFrameBackground.Dispose();
				}
			}

			// Draws a line under the item that fades from the background color at each end to
			// DelimiterColor at the middle. Its y is the item top plus header, path and icon
			// heights, two vertical paddings and 15.
			if (viewDelimiter)
			{
				int verticalOffset = (int)recFilePath.Y + 10;

				Pen penLeftCorner = new Pen(new LinearGradientBrush(new Point((int)recFilePath.X, verticalOffset),
					new Point(((int)((recFilePath.X + recFilePath.Width) * 0.5)) + 1, verticalOffset),
					leftCornerColor, Appearance.DelimiterColor));

				Pen penRightCorner = new Pen(new LinearGradientBrush(new Point(((int)((recFilePath.X + recFilePath.Width) * 0.5)) - 1, verticalOffset),
					new Point((int)recFilePath.Right, verticalOffset),
					Appearance.DelimiterColor, rightCornerColor));

				int top = (int)(rec.Y + sizeHeader.Height + sizeFilePath.Height + maxImageHeight + paddingVertical * 2 + 15);
				int horBottomCorvCenter = (int)((recFilePath.X + recFilePath.Width) * 0.5);

				g.DrawLine(penLeftCorner, recFilePath.X + 1, top, horBottomCorvCenter, top);
				g.DrawLine(penRightCorner, horBottomCorvCenter, top, (int)recFilePath.X + recFilePath.Width, top);
			}

			g.DrawString(fileName, this.Appearance.ItemHeaderFont, brushHeader, recHeader, formatData);
			g.DrawString(filePath, this.Appearance.ItemDescriptionFont, brushDesc, recFilePath, formatFilePath);

			string stSourceTitle = GetTitle(fileStruct.SourceType);
			string stTargetTitle = GetTitle(fileStruct.TargetType);

			// The title column is the widest of the four side labels plus one space, so values on
			// both sides start at the same offset.
			int maxTitleColumnWidth = 0;
			if (!string.IsNullOrEmpty(stTargetTitle))
			{
				maxTitleColumnWidth = GetMaxTitleColumnWidth(widthNames, g);
			}
			int dataWidth = GetMiddleDataWidth((int)recFilePath.Width, maxTitleColumnWidth);

			int hDataParam = (int)sizeFilePath.Height;

			// Database values sit on the vertical middle of the icon row and connection values one
			// text line above it. With header 20, path 16, icon height 32 and padding 5, the
			// database line is at Y+57 and the connection line at Y+41.
			int connectionFromTop = (int)(rec.Y + sizeFilePath.Height + sizeHeader.Height + maxImageHeight / 2 + paddingVertical);
			int connectionToTop = (int)(rec.Y + sizeFilePath.Height + sizeHeader.Height
				+ maxImageHeight / 2 - hDataParam + paddingVertical);
			int resultDataHeight = (int)sizeHeader.Height;

			//Arrow
			g.DrawImage(arrowImage, widthNames / 2 - arrowImage.Width / 2,
				rec.Y + (int)sizeFilePath.Height + (int)sizeHeader.Height
				+ paddingVertical + (maxImageHeight - arrowImage.Height) / 2, arrowImage.Width, arrowImage.Height);

			Image srcImage = GetImage(fileStruct.SourceType);
			Image trgImage = GetImage(fileStruct.TargetType);

			int imageIconTop = rec.Y + (int)sizeFilePath.Height + (int)sizeHeader.Height + paddingVertical;
			// The icons sit imagePadding away from the centered arrow. With widthNames 600, arrow
			// width 24, icon width 32 and padding 10, the source icon starts at 246 and the target
			// icon at 322.
			int iconSourceLeftX = (widthNames / 2) - (arrowImage.Width / 2) - imagePadding - maxImageWidth;
			int iconTargetLeftX = (widthNames / 2) + (arrowImage.Width / 2) + imagePadding;
			g.DrawImage(srcImage, iconSourceLeftX, imageIconTop, srcImage.Width, srcImage.Height);
			g.DrawImage(trgImage, iconTargetLeftX, imageIconTop, trgImage.Width, trgImage.Height);

			// Target text starts one padding past the widest icon column, at 364 in the example
			// above.
			int leftTargetStringsX = (widthNames / 2) + (arrowImage.Width / 2) + imagePadding + maxImageWidth + imagePadding;
			if (!string.IsNullOrEmpty(connectionTo))
				g.DrawString(stTargetTitle, this.Appearance.ItemParamNameFont, brushParamName, leftTargetStringsX, connectionToTop);

			// The database label appears when there is a value or a custom title. The default
			// label is the revision text for version control and the database text otherwise.
			if (!string.IsNullOrEmpty(targetDatabase) || fileStruct.TargetDatabaseTitle != null)
				g.DrawString(fileStruct.TargetDatabaseTitle ?? (fileStruct.TargetType == StorageType.VersionControl
					? StudioSR.StartPageRevision : StudioSR.Database),
					this.Appearance.ItemParamNameFont, brushParamName, leftTargetStringsX, connectionFromTop);

			int leftTargetDataX = leftTargetStringsX + maxTitleColumnWidth;
			RectangleF recTargetData = new RectangleF(leftTargetDataX, connectionToTop, dataWidth, resultDataHeight);
			RectangleF recFromData = new RectangleF(leftTargetDataX, connectionFromTop, dataWidth, resultDataHeight);

			if (!string.IsNullOrEmpty(connectionTo))
				g.DrawString(connectionTo, this.Appearance.ItemParamValueFont, brushParamValue, recTargetData, formatData);

			if (!string.IsNullOrEmpty(targetDatabase))
				g.DrawString(targetDatabase, this.Appearance.ItemParamValueFont, brushParamValue, recFromData,
					formatData);
			// Sized from all items, so the source block ends at the same x in every row and sits
			// flush against the source icon.
			int maxDataNameColumnWidth = GetMaxSourceDataWidth(g, widthNames, (int)recFilePath.Width);

			// Places the source labels so that labels plus values end imagePadding left of the
			// source icon column.
			int leftSourceStringsX = widthNames / 2 - maxDataNameColumnWidth - maxTitleColumnWidth -
				imagePadding - maxImageWidth - imagePadding - arrowImage.Width / 2;

			if (!string.IsNullOrEmpty(connectionFrom))
				g.DrawString(stSourceTitle, this.Appearance.ItemParamNameFont, brushParamName, leftSourceStringsX, connectionToTop);

			if (!string.IsNullOrEmpty(sourceDatabase) || fileStruct.SourceDatabaseTitle != null)
				g.DrawString(fileStruct.SourceDatabaseTitle ?? (fileStruct.SourceType == StorageType.VersionControl
					? StudioSR.StartPageRevision : StudioSR.Database),
					this.Appearance.ItemParamNameFont, brushParamName, leftSourceStringsX, connectionFromTop);

			int leftSourceDataX = leftSourceStringsX + maxTitleColumnWidth;
			var recSourceData = new RectangleF(leftSourceDataX, connectionToTop, dataWidth, resultDataHeight);
			var recSourceFromData = new RectangleF(leftSourceDataX, connectionFromTop, dataWidth, resultDataHeight);

			if (!string.IsNullOrEmpty(connectionFrom))
				g.DrawString(connectionFrom, this.Appearance.ItemParamValueFont, brushParamValue, recSourceData, formatData);

			if (!string.IsNullOrEmpty(sourceDatabase))
				g.DrawString(sourceDatabase, this.Appearance.ItemParamValueFont, brushParamValue,
					recSourceFromData, formatData);

			//Category fields
			if (fileStruct.SourceCategory != Guid.Empty)
				DrawCategory(g, fileStruct.SourceCategory, new PointF((float)(iconSourceLeftX + srcImage.Width / 2 - 8),
					(float)(imageIconTop + srcImage.Height - 8)),
					new PointF(leftSourceStringsX, connectionFromTop +
						((string.IsNullOrEmpty(sourceDatabase) && string.IsNullOrEmpty(fileStruct.SourceDatabaseTitle))
							? 0 : sizeHeader.Height)));
			// As for the source, the category badge is drawn 8 px left of the icon's horizontal
			// center and 8 px above its bottom. Its name goes one line below the database line, or
			// on that line when there is neither database text nor a custom title.
			if (fileStruct.TargetCategory != Guid.Empty)
				DrawCategory(g, fileStruct.TargetCategory, new PointF((float)(iconTargetLeftX + trgImage.Width / 2 - 8),
					(float)(imageIconTop + trgImage.Height - 8)),
					new PointF(leftTargetStringsX, connectionFromTop +
						((string.IsNullOrEmpty(targetDatabase) && string.IsNullOrEmpty(fileStruct.TargetDatabaseTitle))
							? 0 : sizeHeader.Height)));

			// Right-aligned on the header line, using the width measured before the header was
			// sized.
			if (!string.IsNullOrEmpty(fileStruct.LastModifiedString))
				g.DrawString(StudioSR.LastModified + " " + fileStruct.LastModifiedString, this.Appearance.ItemDescriptionFont, brushDesc,
				rec.Width - lastModified.Width - paddingHorisontal, recHeader.Y);
		}

		/// <summary>
		/// Returns an index only when the point lies on a real item's file-name header; anywhere
		/// else gives -1. This keeps clicks on the rest of an item from acting as opening it.
		/// </summary>
		protected override int IndexFromPointCustom(int x, int y)
		{
			int curIndex = base.IndexFromPoint(new Point(x, y));
			if (curIndex >= Items.Count)
				curIndex = -1;

			if (curIndex >= 0)
			{
				if ((Items[curIndex] as FileStruct).TargetType == StorageType.Empty &&
					(Items[curIndex] as FileStruct).SourceType == StorageType.Empty)
				{
					curIndex = -1;
					return curIndex;
				}

				using (Graphics g = this.CreateGraphics())
				{
					// The header is measured unconstrained, so only its natural text width counts
					// for the horizontal test.
					SizeF s = GetHeaderSize(g, (Items[curIndex] as FileStruct).FileName, ushort.MaxValue);

					if ((int)s.Width < x)
					{
						curIndex = -1;
						return curIndex;
					}

					int hTmp = 0;
					// Adds up the heights of the visible items above this one to get its top in
					// client coordinates.
					for (int i = this.TopIndex; i < curIndex; i++)
					{
						hTmp += GetRealItemSize(i, this.Width - (this.ScrollInfo.VScrollVisible ?
							SystemInformation.VerticalScrollBarWidth : 0)).Height;
					}

					if (y < hTmp || y > (hTmp + (int)s.Height))
					{
						curIndex = -1;
					}
				}
			}

			return curIndex;
		}

		/// <summary>
		/// Removes the moniker once its window appears and unsubscribes when nothing is still
		/// pending.
		/// </summary>
		void Windows_WindowCreated(IWindow window)
		{
			var dw = window as IDocumentWindow;
			if (dw != null && openingDocuments.Contains(dw.Document.Moniker))
			{
				openingDocuments.Remove(dw.Document.Moniker);
				if (openingDocuments.Count == 0)
				{
					ServiceManager.Windows.WindowCreated -= Windows_WindowCreated;
				}
			}
		}

		/// <summary>
		/// A document that is not open, or is open with unsaved changes, is opened through the
		/// shell under a wait indicator. A missing file shows an error and removes the item, adding
		/// the placeholder if the list becomes empty. An open, unmodified document has its window
		/// activated, unless it is still in the pending list.
		/// </summary>
		protected override void OnItemClicked(int itemIndex)
		{
			if (itemIndex >= 0)
			{
				if (Items.Count > 0)
				{
					FileStruct fs = (FileStruct)Items[itemIndex];
					if (string.IsNullOrEmpty(fs.Moniker))
						return;

					IDocument doc = ServiceManager.Documents.FindDocument(fs.Moniker);
					if (doc == null || doc.Modified)
					{
						if (!File.Exists(fs.Moniker))
						{
							ServiceManager.Messages.ShowError(null, SR.InvalidRecentFile, fs.Moniker);
							Items.RemoveAt(itemIndex);
							if (Items.Count == 0)
								Items.Add(new FileStruct(StorageType.Empty, StorageType.Empty, StudioSR.RecentFilesControl_NoRecentProjects,
									StudioSR.RecentFilesControl_NoRecentProjectsDescription));
							return;
						}
						ServiceManager.Wait.Start();
						try
						{
							// Subscribes only for the first pending moniker so the handler is
							// attached once.
							if (openingDocuments.Count == 0)
							{
								ServiceManager.Windows.WindowCreated += Windows_WindowCreated;
							}
							openingDocuments.Add(fs.Moniker);
							ServiceManager.UIShell.OpenEditor(fs.Moniker, null, Guid.Empty, null, null, null, true);
						}
						finally
						{
							ServiceManager.Wait.Stop();
						}
					}
					else if (doc.Window != null && !this.openingDocuments.Contains(doc.Moniker))
					{
						doc.Window.Activate();
					}
				}
			}
		}

		/// <summary>
		/// Repaints while dragging with the left button so the selection frame follows the pointer.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && Items.Count > 0)
			{
				Invalidate();
			}
			base.OnMouseMove(e);
		}

		/// <summary>
		/// A double-click away from any header opens the currently selected item.
		/// </summary>
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			if (IndexFromPointCustom(e.X, e.Y) == -1)
				this.OnItemClicked(this.SelectedIndex);
			base.OnMouseDoubleClick(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Invalidate();
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Override point for loading an item. The default parses the comparison file with the
		/// snapshot reader resolved in the constructor.
		/// </summary>
		protected virtual FileStruct LoadFileInfo(string file)
		{
			return FileStruct.Load(snapshotHelper, file);
		}

		/// <summary>
		/// Throws for Unknown and Empty. Painting reaches this only after filtering out
		/// the Empty placeholder.
		/// </summary>
		protected virtual string GetTitle(StorageType storageType)
		{
			string result = null;
			switch (storageType)
			{
				// Snapshot and version-control sources share the snapshot label.
				case StorageType.Snapshot:
				case StorageType.VersionControl:
					result = StudioSR.StartPageSnapshot;
					break;
				case StorageType.Backup:
					result = StudioSR.StartPageBackup;
					break;
				case StorageType.Database:
					result = StudioSR.Server;
					break;
				case StorageType.Project:
					result = "Project:";
					break;
				default:
					throw new NotImplementedException(String.Format("{0} storage type is not supported yet", storageType));
			}

			return result;
		}

		/// <summary>
		/// Unknown and Empty throw, so PaintItem returns early for the placeholder before it calls
		/// this method.
		/// </summary>
		protected virtual Image GetImage(StorageType storageType)
		{
			Image image = null;
			switch (storageType)
			{
				case StorageType.Database:
					image = databaseImage;
					break;
				case StorageType.Snapshot:
					image = snapshotImage;
					break;
				case StorageType.Backup:
					image = backupImage;
					break;
				case StorageType.VersionControl:
					image = versionControlImage;
					break;
				case StorageType.Project:
					image = projectImage;
					break;
				default:
					throw new NotImplementedException(String.Format("{0} storage type is not supported yet", storageType));
			}

			return image;
		}

		/// <summary>
		/// Builds the brushes and pen from the appearance colors. The delimiter end colors follow
		/// the control's BackColor.
		/// </summary>
		private void UpdateGraphicObjects(RecentCompareFilesControlAppearance app)
		{
			brushHeader = new SolidBrush(app.ItemHeaderColor);
			brushDesc = new SolidBrush(app.ItemDescriptionColor);
			brushParamName = new SolidBrush(app.ItemParamNameColor);
			brushParamValue = new SolidBrush(app.ItemParamValueColor);
			penSelectionBorder = new Pen(app.SelectionBorderColor);
			penSelectionBorder.DashCap = DashCap.Round;
			penSelectionBorder.DashStyle = DashStyle.Dot;
			brushSelection = new SolidBrush(app.SelectionTopColor);
			leftCornerColor = rightCornerColor = BackColor;
		}

		/// <summary>
		/// Draws nothing when the category cannot be resolved.
		/// </summary>
		private void DrawCategory(Graphics g, Guid categoryId, PointF imagePoint, PointF textPoint)
		{
			CategoryCache cache = this.GetCategory(categoryId);
			if (cache == null)
				return;
			g.DrawImage(cache.CategoryImage, imagePoint);
			g.DrawString(cache.CategoryString, this.Appearance.ItemParamValueFont, new SolidBrush(this.Appearance.ItemParamValueColor), textPoint);
		}

		/// <summary>
		/// Looks the category up in the cache first, then gets the category service on first use.
		/// An ArgumentException from the lookup, or Guid.Empty, counts as no category. The label is
		/// the name in parentheses, so "Production" becomes "(Production)".
		/// </summary>
		private CategoryCache GetCategory(Guid categoryId)
		{
			if (categoriesCache.ContainsKey(categoryId))
				return categoriesCache[categoryId];

			if (this.categoryService == null)
			{
				categoryService = ServiceManager.GetService<ICategoryService>();
				if (categoryService == null)
					return null;
			}

			ICategory c = null;
			try
			{
				c = categoryId == Guid.Empty ? null : categoryService.GetCategory(categoryId);
			}
			catch (ArgumentException)
			{
			}

			CategoryCache cacheItem = null;
			if (c != null)
			{
				ICategoryImageProvider provider = categoryService.GetCategoryImageProviderByCategory(categoryId);
				cacheItem = new CategoryCache(categoryId, provider.GetImage(categoryId), "(" + c.Name + ")");
				categoriesCache.Add(categoryId, cacheItem);
			}

			return cacheItem;
		}

		private SizeF GetHeaderSize(Graphics g, string header, int maxWidth)
		{
			return g.MeasureString(header, this.Appearance.ItemHeaderFont, maxWidth, formatData);
		}

		/// <summary>
		/// Height is header plus path plus icon row plus paddings. With header 20, path 16 and icon
		/// height 32, that is 20+16+32+10+10+15 = 103, while the placeholder is 20+16+10+15 = 61.
		/// Width is the wider of header and path plus 10.
		/// </summary>
		private Size GetRealItemSize(int itemIndex, int width)
		{
			Size tempItemSize = new Size();
			FileStruct fileStruct = (FileStruct)this.Items[itemIndex];
			using (Graphics g = this.CreateGraphics())
			{
				SizeF sizeHeader = GetHeaderSize(g, fileStruct.FileName, width);
				SizeF sizeFilePath = g.MeasureString(fileStruct.FilePath, this.Appearance.ItemDescriptionFont, width, formatFilePath);

				if (fileStruct.SourceType == StorageType.Empty && fileStruct.TargetType == StorageType.Empty)
				{
					tempItemSize.Height = (int)(sizeHeader.Height + sizeFilePath.Height + 2 * paddingVertical + 15);
				}
				else
				{
					var maxImageHeight1 = maxImageHeight;
					tempItemSize.Height = (int)(sizeHeader.Height + sizeFilePath.Height) + maxImageHeight1 + 2 * paddingVertical + 10 + paddingBottom;
				}

				tempItemSize.Width = (int)Math.Max(sizeHeader.Width, sizeFilePath.Width) + 10;
			}
			return tempItemSize;
		}

		/// <summary>
		/// Refills the list first. For each item it takes the larger of the last-modified text
		/// width and the fixed row width (two title columns, two icons, the arrow and paddings),
		/// each plus the scrollbar thumb width, and keeps the maximum over all items.
		/// </summary>
		private int GetMinSize()
		{
			Fill();
			Graphics g = Graphics.FromHwnd(this.Handle);
			int maxWidth = 0;
			foreach (FileStruct fileStruct in Items)
			{
				SizeF sizeFilePath = g.MeasureString(StudioSR.LastModified + @"  " + fileStruct.LastModified, Appearance.ItemDescriptionFont, Width);
				minSize = new Size((int)Math.Max(sizeFilePath.Width + SystemInformation.HorizontalScrollBarThumbWidth,
					GetMaxTitleColumnWidth(Width, g) * 2 + (maxImageWidth) * 2 + arrowImage.Width + imagePadding * 4 + paddingHorisontal * 2 + SystemInformation.HorizontalScrollBarThumbWidth),
					this.MinimumSize.Height);
				if (maxWidth < minSize.Width)
					maxWidth = minSize.Width;
			}
			minSize = new Size(maxWidth, this.MinimumSize.Height);
			return minSize.Width;
		}

		/// <summary>
		/// A source value is truncated when its width measured at dataWidth differs from its width
		/// measured at the full width. If any item's source connection or database text is
		/// truncated, the result is dataWidth; otherwise it is the widest source value across all
		/// items.
		/// </summary>
		private int GetMaxSourceDataWidth(Graphics g, int width, int recWith)
		{
			int maxTitleColumnSize = GetMaxTitleColumnWidth(width, g);
			int dataWidth = GetMiddleDataWidth(width, maxTitleColumnSize);
			int result = 0;

			foreach (FileStruct fStr in Items)
			{
				float schemaNameSizeResult = g.MeasureString(fStr.ConnectionFrom, Appearance.ItemParamValueFont,
					dataWidth, formatData).Width;
				float schemaNameSizeMax = g.MeasureString(fStr.ConnectionFrom, Appearance.ItemParamValueFont,
					width, formatData).Width;

				if (schemaNameSizeResult != schemaNameSizeMax)
				{
					result = dataWidth;
					break;
				}

				float sourceSizeResult = g.MeasureString(fStr.SourceDatabase, Appearance.ItemParamValueFont,
					dataWidth, formatData).Width;
				float sourceSizeMax = g.MeasureString(fStr.SourceDatabase, Appearance.ItemParamValueFont,
					width, formatData).Width;

				if (sourceSizeResult != sourceSizeMax)
				{
					result = dataWidth;
					break;
				}

				float cur = Math.Max(schemaNameSizeResult, sourceSizeResult);

				if (result < cur)
					result = (int)cur;
			}
			return result;
		}

		/// <summary>
		/// Keeps the provider's order and skips missing files, other extensions and files that fail
		/// to load. The cap is checked right after each add, so a maxCount of zero or less does not
		/// stop the loop.
		/// </summary>
		private void LoadFilesTopics()
		{
			foreach (string file in ((IRecentFileProvider)ServiceManager.Documents).RecentFiles)
			{
				if (File.Exists(file) && IsRecentDocument(file))
				{
					FileStruct fileStruct = LoadFileInfo(file);
					if (fileStruct != null)
					{
						Items.Add(fileStruct);
						if (Items.Count == maxCount)
							break;
					}
				}
			}

			if (Items.Count == 0)
			{
				Items.Add(new FileStruct(StorageType.Empty, StorageType.Empty, StudioSR.RecentFilesControl_NoRecentProjects,
					StudioSR.RecentFilesControl_NoRecentProjectsDescription));
			}
		}

		/// <summary>
		/// Path.GetExtension includes the leading dot, so RecentFileExtension must include it too;
		/// ".abc" matches "x.ABC". A null extension setting matches nothing.
		/// </summary>
		private bool IsRecentDocument(string moniker)
		{
			return Path.GetExtension(moniker).Equals(RecentFileExtension, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// The widest of the server, snapshot, database and backup labels, plus the width of one
		/// space.
		/// </summary>
		private int GetMaxTitleColumnWidth(int width, Graphics g)
		{
			var servWidth = g.MeasureString(StudioSR.Server, Appearance.ItemParamNameFont, width).Width;
			var snapWidth =
				g.MeasureString(StudioSR.StartPageSnapshot, Appearance.ItemParamNameFont, width).Width;
			var dbWidth = g.MeasureString(StudioSR.Database, Appearance.ItemParamNameFont, width).Width;
			var backupWidth = g.MeasureString(StudioSR.StartPageBackup, Appearance.ItemParamNameFont, width).Width;

			float result = servWidth;
			if (snapWidth > result)
				result = snapWidth;
			if (dbWidth > result)
				result = dbWidth;
			if (backupWidth > result)
				result = backupWidth;

			float sizeSpase = g.MeasureString(" ", Appearance.ItemParamNameFont, width).Width;
			return (int)result + (int)sizeSpase;
		}

		/// <summary>
		/// Splits what remains after the two icons, the arrow, two title columns and the paddings
		/// between the two value columns. With width 600, icon 32, arrow 24 and title 60, that is
		/// (600-64-24-120-40-10)/2 = 171.
		/// </summary>
		private int GetMiddleDataWidth(int recWith, int titleSize)
		{
			return (recWith - maxImageWidth * 2 - arrowImage.Width - titleSize * 2
				- imagePadding * 4 - paddingHorisontal * 2) / 2;
		}

		private void ReloadItems()
		{
			Items.Clear();
			LoadFilesTopics();
		}

		private GraphicsPath GetRoundRect(float x, float y, float width, float height, float radius)
		{
			GraphicsPath gp = new GraphicsPath();

			gp.AddLine(x + radius, y, x + width - (radius * 2), y);
			gp.AddArc(x + width - (radius * 2), y, radius * 2, radius * 2, 270, 90);

			gp.AddLine(x + width, y + radius, x + width, y + height - (radius * 2));
			gp.AddArc(x + width - (radius * 2), y + height - (radius * 2), radius * 2, radius * 2, 0, 90);

			gp.AddLine(x + width - (radius * 2), y + height, x + radius, y + height);
			gp.AddArc(x, y + height - (radius * 2), radius * 2, radius * 2, 90, 90);

			gp.AddLine(x, y + height - (radius * 2), x, y + radius);
			gp.AddArc(x, y, radius * 2, radius * 2, 180, 90);
			gp.CloseFigure();
			return gp;
		}

		/// <summary>
		/// If the document service already exists, this hooks its recent-list changes and starts
		/// the one-second deferred-refill timer. Otherwise it waits for ServiceCreated, which calls
		/// back here once the service appears.
		/// </summary>
		private void AdviseRecentEvents()
		{
			if (ServiceManager.IsServiceLoaded(typeof(IDocumentService)))
			{
				(ServiceManager.Documents as IRecentFileProvider).ListChanged += documents_ListChanged;
				updateTimer = new System.Windows.Forms.Timer();
				updateTimer.Interval = 1000;
				updateTimer.Tick += updateTimer_Tick;
				updateTimer.Start();
			}
			else
			{
				ServiceManager.ServiceCreated += ServiceManager_ServiceCreated;
			}
		}

		/// <summary>
		/// Reacts only to the Shell option group when the IDE type is Visual Studio, re-reading the
		/// item limit and reloading.
		/// </summary>
		private void Options_OptionsChanged(object sender, OptionsChangedEventArgs args)
		{
			if (args.OptionGroupId == "Shell" && ServiceManager.Shell.IdeType == IdeType.VisualStudio)
			{
				UpdateMaxCount();
				ReloadItems();
			}
		}

		private void UpdateMaxCount()
		{
			maxCount = (int)ServiceManager.Options.GetValue("Shell", "MruItemsCount");
		}

		/// <summary>
		/// Unsubscribes after the document service appears so the advise runs only once.
		/// </summary>
		private void ServiceManager_ServiceCreated(Guid serviceId, object service)
		{
			if (serviceId == typeof(IDocumentService).GUID)
			{
				AdviseRecentEvents();
				ServiceManager.ServiceCreated -= ServiceManager_ServiceCreated;
			}
		}

		/// <summary>
		/// Refills at once when the control can take focus; otherwise it marks the list stale for
		/// the timer.
		/// </summary>
		private void documents_ListChanged(object sender, EventArgs e)
		{
			if (CanFocus)
				Fill();
			else
				requiresReFill = true;
		}

		/// <summary>
		/// Performs the deferred refill once the control can take focus again.
		/// </summary>
		private void updateTimer_Tick(object sender, EventArgs e)
		{
			if (CanFocus && requiresReFill)
				Fill();
		}
	}
}
