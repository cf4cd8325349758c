/*
 * Builds the summary shown for a recent comparison file. LoadDocumentInfo opens the XML file and
 * requires CompareDocument, Properties, Source and Target elements in that order. It fills a
 * RecentFileItem with the file's name, folder and last write time, and gives each side a storage
 * type, an image, labels, a server text and a database text. Properties supplies a database
 * provider, which is passed down so connection strings can be parsed. Each side's subtree goes
 * through ReadStorageInfo, which hands elements to helpers that advance the same reader. When
 * neither side names a database, a Mapping section supplies schema names instead.
 */
using Devart.SytaTor;
using Devart.SytaTor.Snapshot;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Utils;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using bd = Devart.SytaTor.StartPage.RecentCompareFilesControl;
using dq = CompareDocuments;
using r = CompareDocuments;

namespace CompareDocuments
{
    /// <summary>
    /// Provides the images and labels for recent comparison entries; the XML helpers are static,
    /// and the snapshot info reader is the only instance state.
    /// </summary>
    internal sealed class CompareDocumentProvider : r.IImageProvider
    {
        /// <summary>
        /// Element, attribute and Type values of the comparison file, plus the connection string
        /// keys tried for a server name. The CompareDocument, Properties, Source, Target and
        /// DatabaseProvider checks ignore case; every other comparison here is case-sensitive.
        /// </summary>
        private const string CompareDocument = "CompareDocument";
        private const string Properties = "Properties";
        private const string Source = "Source";
        private const string Target = "Target";
        private const string ConnectionString = "ConnectionString";
        private const string DatabaseProvider = "DatabaseProvider";
        private const string Schema = "Schema";
        private const string PathElement = "Path";
        private const string Type = "Type";
        private const string Category = "Category";
        private const string BackupName = "BackupName";
        private const string FileElement = "File";
        private const string XmlTagFolderPath = "XmlTagFolderPath";
        private const string Connection = "Connection";
        private const string TfsConnection = "TfsConnection";
        private const string WorkingFolder = "WorkingFolder";
        private const string IsLocal = "IsLocal";
        private const string Revision = "Revision";
        private const string Mapping = "Mapping";
        private const string Schemas = "Schemas";
        private const string Object = "Object";
        private const string RepositoryInfo = "RepositoryInfo";
        private const string SourceName = "SourceName";
        private const string TargetName = "TargetName";
        private const string Included = "Included";
        private const string Database = "Database";
        private const string Project = "Project";
        private const string Snapshot = "Snapshot";
        private const string Backup = "Backup";
        private const string ScriptsFolder = "ScriptsFolder";
        private const string SourceControl = "SourceControl";
        private const string VersionControl = "VersionControl";
        private const string DataSourceKey = "Data Source";
        private const string ServerKey = "Server";
        private const string HostKey = "Host";
        private const string PortKey = "Port";

        /// <summary>
        /// Reader for snapshot files. ReadSnapshotInfo calls it whenever a Path or File element
        /// names an existing file, so it must be set through SetSnapshotInfoReader before
        /// LoadDocumentInfo reaches such a file.
        /// </summary>
        ISnapshotInfoReader snapshotInfoReader;

        public ISnapshotInfoReader GetSnapshotInfoReader()
        {
            return this.snapshotInfoReader;
        }

        public void SetSnapshotInfoReader(ISnapshotInfoReader value)
        {
            this.snapshotInfoReader = value;
        }

        /// <summary>
        /// Gets the image for the specified storage type
        /// </summary>
        public FrameworkElement GetImage(bd.StorageType storageType, bool isSource)
        {
            // Each storage type maps to one XAML image id for the source side and another for the
            // target side, loaded at 32 by 32. SourceControl and SourceControlSystem share images,
            // and any other type, such as VersionControl, gives null.
            switch (storageType)
            {
                case bd.StorageType.Database:
                    return XamlImage.LoadFrameworkElement(Devart.Shell.ServiceManager.Images.GetXaml(isSource ? 1006 : 1818, (SkinColors)15), 32, 32);
                case bd.StorageType.Project:
                    return XamlImage.LoadFrameworkElement(Devart.Shell.ServiceManager.Images.GetXaml(isSource ? 500 : 1832, (SkinColors)15), 32, 32);
                case bd.StorageType.Snapshot:
                    return XamlImage.LoadFrameworkElement(Devart.Shell.ServiceManager.Images.GetXaml(isSource ? 1307 : 1833, (SkinColors)15), 32, 32);
                case bd.StorageType.Backup:
                    return XamlImage.LoadFrameworkElement(Devart.Shell.ServiceManager.Images.GetXaml(isSource ? 1820 : 1834, (SkinColors)15), 32, 32);
                case bd.StorageType.ScriptsFolder:
                    return XamlImage.LoadFrameworkElement(Devart.Shell.ServiceManager.Images.GetXaml(isSource ? 1311 : 1835, (SkinColors)15), 32, 32);
                case bd.StorageType.SourceControl:
                case bd.StorageType.SourceControlSystem:
                    return XamlImage.LoadFrameworkElement(Devart.Shell.ServiceManager.Images.GetXaml(isSource ? 1821 : 1836, (SkinColors)15), 32, 32);
                default:
                    return null;
            }
        }
        /// <summary>
        /// Gets server label text
        /// </summary>
        public string GetServerTitle(bd.StorageType storageType)
        {
            // Snapshot and VersionControl share the snapshot label. Any type not listed here,
            // including SourceControlSystem, throws NotImplementedException, and LoadDocumentInfo
            // does not absorb it.
            string serverText = null;
            switch (storageType)
            {
                case bd.StorageType.Snapshot:
                case bd.StorageType.VersionControl:
                    serverText = StudioSR.StartPageSnapshot;
                    break;
                case bd.StorageType.SourceControl:
                    serverText = "Source control:";
                    break;
                case bd.StorageType.Backup:
                    serverText = StudioSR.StartPageBackup;
                    break;
                case bd.StorageType.Database:
                    serverText = StudioSR.Server;
                    break;
                case bd.StorageType.ScriptsFolder:
                    serverText = "Folder:";
                    break;
                case bd.StorageType.Project:
                    serverText = "Project:";
                    break;
                default:
                    throw new NotImplementedException(string.Format("{0} storage type is not supported yet", storageType));
            }
            return serverText;
        }
        /// <summary>
        /// Source control sides label their second line as a name; every other storage type uses
        /// the database label.
        /// </summary>
        public string GetDatabaseTitle(bd.StorageType storageType)
        {
            if (storageType == bd.StorageType.SourceControl)
            {
                return "Name:";
            }
            return "Database:";
        }
        /// <summary>
        /// Extracts information about source or target from the specified comparison file
        /// </summary>
        public ViewModelBase LoadDocumentInfo(string fileName)
        {
            // A missing file gives null. Null is also returned when the root is not
            // CompareDocument, the next element is not Properties, no database provider is found,
            // Source or Target is out of place, or a side's storage type is Unknown.
            if (!File.Exists(fileName))
            {
                return null;
            }
            // The item is filled step by step. If an XmlException or InvalidOperationException
            // stops parsing partway, the catch below absorbs it and the partly filled item is
            // still returned.
            dq.RecentFileItem infoNotifications = new dq.RecentFileItem();
            infoNotifications.SetComparisonFilePath(fileName);
            infoNotifications.Title = Path.GetFileName(fileName);
            infoNotifications.Path = Path.GetDirectoryName(fileName);
            infoNotifications.ModifiedTitle = StudioSR.LastModified;
            infoNotifications.Modified = File.GetLastWriteTime(fileName);
            infoNotifications.ArrowImage = XamlImage.LoadFrameworkElement(Devart.Shell.ServiceManager.Images.GetXaml(837, (SkinColors)15), 32, 32);
            XmlReader xmlReader = null;
            XmlTextReader xmlTextReader = null;
            try
            {
                xmlTextReader = new XmlTextReader(new StreamReader(fileName));
                // No external entities or DTDs are resolved while the file is read.
                xmlTextReader.XmlResolver = null;
                // Whitespace nodes are not reported, so each single Read below lands directly on
                // the next element and the name checks compare element names.
                xmlTextReader.WhitespaceHandling = WhitespaceHandling.None;
                xmlTextReader.MoveToContent();
                if (string.Compare(xmlTextReader.Name, CompareDocument, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    return null;
                }
                xmlTextReader.Read();
                if (string.Compare(xmlTextReader.Name, Properties, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    return null;
                }
                IDatabaseProvider databaseProvider = null;
                // An empty Properties element has no DatabaseProvider child, so databaseProvider
                // stays null and the method returns null.
                if (!xmlTextReader.IsEmptyElement)
                {
                    if ((xmlReader = xmlTextReader.ReadSubtree()) != null)
                    {
                        databaseProvider = ReadDatabaseProvider(xmlTextReader);
                        // Closing a subtree reader leaves the outer reader on the end tag of that
                        // subtree's element, so the Read that follows moves on to the next sibling
                        // element.
                        xmlReader.Close();
                        xmlReader = null;
                    }
                }
                if (databaseProvider == null)
                {
                    return null;
                }
                // This Read must come after the Close above; the element it reaches has to be
                // Source.
                xmlTextReader.Read();
                if (string.Compare(xmlTextReader.Name, Source, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    return null;
                }
                // An empty Source element is skipped: the source type and texts keep their
                // defaults and parsing moves on to Target.
                if (!xmlTextReader.IsEmptyElement)
                {
                    if ((xmlReader = xmlTextReader.ReadSubtree()) != null)
                    {
                        // MoveToContent puts the subtree reader on the Source element itself, so
                        // its Type attribute can be read before any children.
                        xmlReader.MoveToContent();
                        infoNotifications.SetSourceType(ReadStorageType(xmlReader));
                        if (infoNotifications.GetSourceType() == bd.StorageType.Unknown)
                        {
                            return null;
                        }
                        infoNotifications.SourceImage = GetImage(infoNotifications.GetSourceType(), true);
                        infoNotifications.SourceServerTitle = GetServerTitle(infoNotifications.GetSourceType());
                        infoNotifications.SourceDatabaseTitle = GetDatabaseTitle(infoNotifications.GetSourceType());
                        // The image and labels are set from the type first; the storage readers
                        // then fill only the server and database texts.
                        ReadStorageInfo(GetSnapshotInfoReader(), xmlReader, infoNotifications, true, databaseProvider);
                        xmlReader.Close();
                        xmlReader = null;
                    }
                }
                xmlTextReader.Read();
                if (string.Compare(xmlTextReader.Name, Target, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    return null;
                }
                if (!xmlTextReader.IsEmptyElement)
                {
                    if ((xmlReader = xmlTextReader.ReadSubtree()) != null)
                    {
                        xmlReader.MoveToContent();
                        infoNotifications.TargetType = ReadStorageType(xmlReader);
                        // On the target side the subtree is walked before the Unknown check. The
                        // image and labels are assigned only after that check.
                        ReadStorageInfo(GetSnapshotInfoReader(), xmlReader, infoNotifications, false, databaseProvider);
                        if (infoNotifications.TargetType == bd.StorageType.Unknown)
                        {
                            return null;
                        }
                        infoNotifications.TargetImage = GetImage(infoNotifications.TargetType, false);
                        infoNotifications.TargetServerTitle = GetServerTitle(infoNotifications.TargetType);
                        infoNotifications.TargetDatabaseTitle = GetDatabaseTitle(infoNotifications.TargetType);
                        xmlReader.Close();
                        xmlReader = null;
                    }
                }
                // The rest of the file is scanned for Mapping only when neither side produced a
                // database text, and the schema pairs found there are used instead.
                if (string.IsNullOrEmpty(infoNotifications.SourceDatabase) && string.IsNullOrEmpty(infoNotifications.TargetDatabase))
                {
                    List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
                    while (xmlTextReader.Read())
                    {
                        // Only the first Mapping element is read, and within it only the first
                        // Schemas element; the two breaks end both scans. The depth comparisons
                        // stop each inner loop at that element's end tag.
                        if (xmlTextReader.Name == Mapping && xmlTextReader.NodeType == XmlNodeType.Element)
                        {
                            int depth = xmlTextReader.Depth;
                            while (xmlTextReader.Read() && xmlTextReader.Depth > depth)
                            {
                                if (xmlTextReader.Name == Schemas && xmlTextReader.NodeType == XmlNodeType.Element)
                                {
                                    int depth2 = xmlTextReader.Depth;
                                    while (xmlTextReader.Read() && xmlTextReader.Depth > depth2)
                                    {
                                        if (xmlTextReader.Name == Object && xmlTextReader.NodeType == XmlNodeType.Element)
                                        {
                                            string text = null;
                                            if (xmlTextReader.MoveToAttribute(SourceName))
                                            {
                                                text = xmlTextReader.Value;
                                            }
                                            string text2 = null;
                                            if (xmlTextReader.MoveToAttribute(TargetName))
                                            {
                                                text2 = xmlTextReader.Value;
                                            }
                                            // Objects count as included unless an Included
                                            // attribute says otherwise. bool.TryParse sets
                                            // included to false for text that is not a boolean, so
                                            // Included="yes" also excludes the object.
                                            bool included = true;
                                            if (xmlTextReader.MoveToAttribute(Included))
                                            {
                                                bool.TryParse(xmlTextReader.Value, out included);
                                            }
                                            // Pairs with an empty source or target name are
                                            // ignored.
                                            if (included && !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(text2))
                                            {
                                                list.Add(new KeyValuePair<string, string>(text, text2));
                                            }
                                        }
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    // A single pair names the schemas directly: SourceName="dbo" and
                    // TargetName="sales" become the two database texts under a Schema label. Zero
                    // pairs, or two or more, give the multiple schemas label and leave the
                    // database texts empty.
                    if (list.Count == 1)
                    {
                        infoNotifications.SourceDatabase = list[0].Key;
                        infoNotifications.TargetDatabase = list[0].Value;
                        infoNotifications.SourceDatabaseTitle = GlossaryRes.Schema + ":";
                        infoNotifications.TargetDatabaseTitle = GlossaryRes.Schema + ":";
                    }
                    else
                    {
                        infoNotifications.SourceDatabaseTitle = SR.MultipleSchemas;
                        infoNotifications.TargetDatabaseTitle = SR.MultipleSchemas;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only XML format errors and invalid reader operations are absorbed. Anything
                // else, such as a FormatException from a bad Category GUID or an I/O error opening
                // the file, reaches the caller.
                if (!(ex is XmlException) && !(ex is InvalidOperationException))
                {
                    throw;
                }
            }
            finally
            {
                // Closes any subtree reader still open after an early return or exception, then
                // the file reader.
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
                if (xmlTextReader != null)
                {
                    xmlTextReader.Close();
                }
            }
            return infoNotifications;
        }
        /// <summary>
        /// Scans forward to the first element named DatabaseProvider, ignoring case, and looks up
        /// its text in the database provider service. A name the service rejects with
        /// MessageException, or no such element at all, gives null, and LoadDocumentInfo then
        /// returns null.
        /// </summary>
        static IDatabaseProvider ReadDatabaseProvider(XmlReader xmlReader)
        {
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element && string.Compare(xmlReader.Name, DatabaseProvider, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    try
                    {
                        return ServiceManager.GetService<IDatabaseProviderService>()[xmlReader.ReadString()];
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
        /// Maps the current element's Type attribute to a storage type with case-sensitive matches;
        /// a missing attribute or an unlisted value means Database. MoveToElement returns the
        /// reader from the attribute to the element, so the next Read goes into its children.
        /// </summary>
        static bd.StorageType ReadStorageType(XmlReader xmlReader)
        {
            string attribute = string.Empty;
            if (xmlReader.HasAttributes && xmlReader.MoveToAttribute(Type))
            {
                attribute = xmlReader.Value;
                xmlReader.MoveToElement();
            }
            switch (attribute)
            {
                case Project:
                    return bd.StorageType.Project;
                case Snapshot:
                    return bd.StorageType.Snapshot;
                case Backup:
                    return bd.StorageType.Backup;
                case ScriptsFolder:
                    return bd.StorageType.ScriptsFolder;
                case VersionControl:
                    return bd.StorageType.VersionControl;
                case SourceControl:
                    return bd.StorageType.SourceControl;
                default:
                    return bd.StorageType.Database;
            }
        }
        /// <summary>
        /// Walks every element of one side's subtree and dispatches on its name. Three values carry
        /// across iterations: the working folder from a Connection element, whether a Connection
        /// was seen, and a revision suffix that starts as the latest revision text. The helpers
        /// advance this same reader, so elements they consume, such as the Schema read by
        /// ReadBackupInfo, are not seen again by this loop.
        /// </summary>
        static void ReadStorageInfo(ISnapshotInfoReader snapshotInfoReader, XmlReader xmlReader, dq.RecentFileItem notifications, bool isSource, IDatabaseProvider databaseProvider)
        {
            string pathStr = null;
            bool inConnection = false;
            string text = string.Format(" ({0})", StudioSR.LatestRevision);
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                switch (xmlReader.Name)
                {
                    case Connection:
                        // ReadWorkingFolder reads on to the Connection end tag. Later File
                        // elements in this subtree are joined to the working folder it returns.
                        pathStr = ReadWorkingFolder(xmlReader);
                        inConnection = true;
                        break;
                    case PathElement:
                        // A Path element also replaces pathStr; a later File element is combined
                        // with it only if a Connection was met.
                        pathStr = xmlReader.ReadString();
                        ReadSnapshotInfo(snapshotInfoReader, pathStr, notifications, isSource);
                        break;
                    case BackupName:
                        ReadBackupInfo(notifications, xmlReader, isSource);
                        break;
                    case FileElement:
                        {
                            string filePath;
                            // With a working folder of C:\repo and File text db\a.snap, the path
                            // becomes C:\repo\db\a.snap. Without a Connection, the File text is
                            // used as it stands.
                            if (inConnection && pathStr != null)
                            {
                                filePath = Path.Combine(pathStr, xmlReader.ReadString());
                            }
                            else
                            {
                                filePath = xmlReader.ReadString();
                            }
                            ReadSnapshotInfo(snapshotInfoReader, filePath, notifications, isSource);
                            break;
                        }
                    case IsLocal:
                        // IsLocal and Revision both replace the suffix, so whichever appears last
                        // in the subtree wins.
                        text = string.Format(" ({0})", StudioSR.LocalCopy);
                        break;
                    case Category:
                        if (isSource)
                        {
                            // Text that is not a GUID makes the Guid constructor throw
                            // FormatException, which LoadDocumentInfo does not absorb.
                            notifications.SetSourceCategoryId(new Guid(xmlReader.ReadString()));
                        }
                        else
                        {
                            notifications.SetTargetCategoryId(new Guid(xmlReader.ReadString()));
                        }
                        break;
                    case Schema:
                        if (isSource)
                        {
                            notifications.SourceDatabase = xmlReader.ReadString();
                        }
                        else
                        {
                            notifications.TargetDatabase = xmlReader.ReadString();
                        }
                        break;
                    case XmlTagFolderPath:
                        ReadScriptsFolderInfo(notifications, xmlReader, isSource);
                        break;
                    case RepositoryInfo:
                        ReadRepositoryInfo(notifications, xmlReader, isSource);
                        break;
                    case Revision:
                        text = string.Format(" ({0})", string.Format(StudioSR.SpecifiedRevision, xmlReader.ReadString()));
                        break;
                    case ConnectionString:
                        ReadServer(xmlReader, notifications, isSource, databaseProvider);
                        break;
                }
            }
            // The suffix is appended only on sides that had a Connection element. If no database
            // text was set, the result is the suffix alone, because string concatenation treats
            // null as empty.
            if (inConnection)
            {
                if (isSource)
                {
                    notifications.SourceDatabase += text;
                }
                else
                {
                    notifications.TargetDatabase += text;
                }
            }
        }
        /// <summary>
        /// Runs on a BackupName element, whose text becomes the server text. The reader then runs
        /// on until an end tag named Source or the end of the subtree, keeping the text of the last
        /// Schema element as the database. Nothing is assigned unless both texts are non-empty.
        /// </summary>
        static void ReadBackupInfo(dq.RecentFileItem infoNotifications, XmlReader xmlReader, bool isSource)
        {
            string text = xmlReader.ReadString();
            string text2 = string.Empty;
            while (xmlReader.Read())
            {
                if (xmlReader.Name == Source && xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }
                if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == Schema)
                {
                    text2 = xmlReader.ReadString();
                }
            }
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(text2))
            {
                return;
            }
            if (isSource)
            {
                infoNotifications.SourceServer = text;
                infoNotifications.SourceDatabase = text2;
            }
            else
            {
                infoNotifications.TargetServer = text;
                infoNotifications.TargetDatabase = text2;
            }
        }
        /// <summary>
        /// Reads forward from a RepositoryInfo element until its end tag, or until both values are
        /// found. The type comes from the xsi:type attribute of a RepositoryInfo element met during
        /// the walk, and the repository name from the Name element's text. If either is empty, the
        /// side keeps its current texts.
        /// </summary>
        static void ReadRepositoryInfo(dq.RecentFileItem infoNotifications, XmlReader xmlReader, bool isSource)
        {
            string text = string.Empty;
            string text2 = string.Empty;
            while (xmlReader.Read())
            {
                if ((xmlReader.Name == RepositoryInfo && xmlReader.NodeType == XmlNodeType.EndElement) || (!string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(text2)))
                {
                    break;
                }
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    switch (xmlReader.Name)
                    {
                        case RepositoryInfo:
                            text = xmlReader.GetAttribute("xsi:type");
                            break;
                        case "Name":
                            text2 = xmlReader.ReadString();
                            break;
                    }
                }
            }
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(text2))
            {
                return;
            }
            if (isSource)
            {
                // The server text is the readable title for the type, or empty for a type
                // GetRepositoryTitle does not list.
                infoNotifications.SourceServer = GetRepositoryTitle(text);
                infoNotifications.SourceDatabase = text2;
            }
            else
            {
                infoNotifications.TargetServer = GetRepositoryTitle(text);
                infoNotifications.TargetDatabase = text2;
            }
        }
        /// <summary>
        /// Matches the serializer type name exactly. For example,
        /// TfsRepositoryInfoSerializationModel gives the TFS title, and any unlisted name gives an
        /// empty string.
        /// </summary>
        static string GetRepositoryTitle(string xsiType)
        {
            if (xsiType == "CommandLineCommandSerializationModel")
            {
                return "Command Line Interaction";
            }
            if (xsiType == "GitRepositoryInfoSerializationModel")
            {
                return "Git";
            }
            if (xsiType == "MercurialRepositoryInfoSerializationModel")
            {
                return "Mercurial";
            }
            if (xsiType == "PerforceRepositoryInfoSerializationModel")
            {
                return "Perforce (P4)";
            }
            if (xsiType == "SvnRepositoryInfoSerializationModel")
            {
                return "Subversion (SVN)";
            }
            if (xsiType == "TfsRepositoryInfoSerializationModel")
            {
                return "Team Foundation Server (TFS)";
            }
            if (xsiType == "VaultRepositoryInfoSerializationModel")
            {
                return "SourceGear Vault";
            }
            return string.Empty;
        }
        /// <summary>
        /// Reads a folder path from the current element, then takes the text of
        /// Configuration/Entity in that folder's config.xml as the database text, with the folder
        /// path as the server text. A missing folder or file, malformed XML or an empty Entity
        /// leaves the side's texts unchanged.
        /// </summary>
        static void ReadScriptsFolderInfo(dq.RecentFileItem infoNotifications, XmlReader xmlReader, bool isSource)
        {
            string text = xmlReader.ReadString();
            if (!Directory.Exists(text))
            {
                return;
            }
            string path = Path.Combine(text, "config.xml");
            if (!File.Exists(path))
            {
                return;
            }
            XmlDocument xmlDocument = new XmlDocument();
            // External resources referenced by config.xml are not resolved.
            xmlDocument.XmlResolver = null;
            string text2 = string.Empty;
            try
            {
                xmlDocument.Load(path);
                XmlElement xmlElement = xmlDocument["Configuration"];
                if (xmlElement != null)
                {
                    XmlElement xmlElement2 = xmlElement["Entity"];
                    if (xmlElement2 != null)
                    {
                        text2 = xmlElement2.InnerText;
                    }
                }
            }
            catch (XmlException)
            {
                return;
            }
            if (string.IsNullOrEmpty(text2))
            {
                return;
            }
            if (isSource)
            {
                infoNotifications.SourceServer = text;
                infoNotifications.SourceDatabase = text2;
            }
            else
            {
                infoNotifications.TargetServer = text;
                infoNotifications.TargetDatabase = text2;
            }
        }
        /// <summary>
        /// Consumes nodes after a Connection element until the next node named Connection, normally
        /// its end tag, or the end of the subtree. Returns the text of the last WorkingFolder
        /// element, or null if there is none.
        /// </summary>
        static string ReadWorkingFolder(XmlReader reader)
        {
            string result = null;
            while (reader.Read() && reader.Name != Connection)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == TfsConnection)
                    {
                        reader.MoveToContent();
                    }
                    else if (reader.Name == WorkingFolder)
                    {
                        result = reader.ReadString();
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// The server text is always set to the file name without extension, for example Prod from
        /// C:\snaps\Prod.snap, even if the file is missing. Only an existing file goes to the
        /// snapshot info reader. Its result is stored on the item and its database name becomes the
        /// database text; a null result leaves the database text as it was.
        /// </summary>
        static void ReadSnapshotInfo(ISnapshotInfoReader snapshotInfoReader, string path, dq.RecentFileItem notifications, bool isSource)
        {
            if (isSource)
            {
                notifications.SourceServer = Path.GetFileNameWithoutExtension(path);
            }
            else
            {
                notifications.TargetServer = Path.GetFileNameWithoutExtension(path);
            }
            if (!File.Exists(path))
            {
                return;
            }
            if (isSource)
            {
                notifications.SetSourceSnapshotInfo(snapshotInfoReader.ReadSnapshotInfo(path));
                if (notifications.GetSourceSnapshotInfo() == null)
                {
                    return;
                }
                notifications.SourceDatabase = notifications.GetSourceSnapshotInfo().DatabaseName;
            }
            else
            {
                notifications.SetTargetSnapshotInfo(snapshotInfoReader.ReadSnapshotInfo(path));
                if (notifications.GetTargetSnapshotInfo() == null)
                {
                    return;
                }
                notifications.TargetDatabase = notifications.GetTargetSnapshotInfo().DatabaseName;
            }
        }
        /// <summary>
        /// Parses the connection string with the provider's own builder, created through its
        /// factory under the ConnectionString key. The server text is the first of Data Source,
        /// Server and Host that is present, plus :Port when a port is set. With a builder that
        /// accepts Host and Port, Host=db1;Port=5432 gives db1:5432. If none of the three keys is
        /// present, Convert.ToString(null) gives an empty string, so the result is just the port
        /// part or nothing.
        /// </summary>
        static void ReadServer(XmlReader xmlReader, dq.RecentFileItem infoNotifications, bool isSource, IDatabaseProvider databaseProvider)
        {
            DbConnectionStringBuilder dbConnectionStringBuilder = (DbConnectionStringBuilder)((IFactory)databaseProvider).CreateObject(ConnectionString);
            try
            {
                dbConnectionStringBuilder.ConnectionString = xmlReader.ReadString();
                object value;
                if (!dbConnectionStringBuilder.TryGetValue(DataSourceKey, out value) && !dbConnectionStringBuilder.TryGetValue(ServerKey, out value))
                {
                    dbConnectionStringBuilder.TryGetValue(HostKey, out value);
                }
                object value2;
                string obj = Convert.ToString(value);
                if (dbConnectionStringBuilder.TryGetValue(PortKey, out value2))
                {
                    obj += string.Format(":{0}", value2);
                }
                if (isSource)
                {
                    infoNotifications.SourceServer = obj;
                }
                else
                {
                    infoNotifications.TargetServer = obj;
                }
            }
            catch (ArgumentException ex)
            {
                // A connection string the builder rejects is written to the tracer, and the server
                // text is left as it was.
                Tracer.WriteException(ex);
            }
            catch (NotSupportedException ex2)
            {
                Tracer.WriteException(ex2);
            }
        }
    }
}
