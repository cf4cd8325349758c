/*
 * Reads a saved schema-comparison settings XML file and turns it into a SnapshotItem that a picker
 * can display, with icons, titles, server names and database names for a source side and a target
 * side. LoadSnapshotViewModel walks the file with one forward-only reader in a fixed order:
 * DatabaseComparisonSettings, Database, SourceConnectionInfo, TargetConnectionInfo, then an
 * optional DatabaseMapping section. It hands each connection block to ReadConnectionSettings,
 * which dispatches by child element name to the smaller Read helpers. Those helpers write straight
 * into the one shared SnapshotItem, choosing Source or Target properties by an isSourceDB flag.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Xml;
using Devart.SytaTor;
using Devart.SytaTor.Snapshot;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Utils;

namespace SnapshotPicker
{
    internal sealed class SnapshotFileLoader : SnapshotPickerBase
    {
        /// <summary>
        /// Null until SetSnapshotReader runs. It is passed unchanged into the static helpers, which
        /// call it only when a Revision or FileName element names a file that exists, so it must be
        /// set before loading settings that point at real snapshot files.
        /// </summary>
        private ISnapshotInfoReader snapshotInfoReader;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ISnapshotInfoReader SnapshotReader()
        {
            return this.snapshotInfoReader;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSnapshotReader(ISnapshotInfoReader reader)
        {
            this.snapshotInfoReader = reader;
        }
        
        /// <summary>
        /// Builds a 32x32 icon for a snapshot kind, with a different image for the source role and
        /// the target role, chosen by isSource. LocalCopy and Revision share one pair of images.
        /// Any kind without a case here yields null, so callers must cope with a missing image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrameworkElement GetImage(SnapshotKind kind, bool isSource)
        {
            switch (kind)
            {
                case SnapshotKind.Server:
                    return XamlImage.LoadFrameworkElement(ServiceManager.Images.GetXaml(isSource ? 1006 : 1818, (SkinColors) 15), 32, 32);
                
                case SnapshotKind.Oracle:
                    return XamlImage.LoadFrameworkElement(ServiceManager.Images.GetXaml(isSource ? 500 : 1832, (SkinColors) 15), 32, 32);
                
                case SnapshotKind.Mysql:
                    return XamlImage.LoadFrameworkElement(ServiceManager.Images.GetXaml(isSource ? 1307 : 1833, (SkinColors) 15), 32, 32);
                
                case SnapshotKind.MariaDB:
                    return XamlImage.LoadFrameworkElement(ServiceManager.Images.GetXaml(isSource ? 1820 : 1834, (SkinColors) 15), 32, 32);
                
                case SnapshotKind.Snapshot:
                    return XamlImage.LoadFrameworkElement(ServiceManager.Images.GetXaml(isSource ? 1311 : 1835, (SkinColors) 15), 32, 32);
                
                case SnapshotKind.LocalCopy:
                case SnapshotKind.Revision:
                    return XamlImage.LoadFrameworkElement(ServiceManager.Images.GetXaml(isSource ? 1821 : 1836, (SkinColors) 15), 32, 32);
                
                default:
                    return null;
            }
        }
        
        /// <summary>
        /// Maps a kind to the label shown above the server name. Mysql and SpecifiedRevision share
        /// one label. Any kind without a case here throws NotImplementedException rather than
        /// returning null, and LoadSnapshotViewModel does not catch that exception type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetServerTitle(SnapshotKind kind)
        {
            string text = null;
            switch (kind)
            {
                case SnapshotKind.Mysql:
                case SnapshotKind.SpecifiedRevision:
                    text = StudioSR.StartPageSnapshot;
                    break;
                
                case SnapshotKind.LocalCopy:
                    text = StudioSR.StartPageLocalCopy;
                    break;
                
                case SnapshotKind.MariaDB:
                    text = StudioSR.StartPageBackup;
                    break;
                
                case SnapshotKind.Server:
                    text = StudioSR.Server;
                    break;
                
                case SnapshotKind.Snapshot:
                    text = StringResources.Instance.GetString(14268);
                    break;
                
                default:
                    throw new NotImplementedException(string.Format("Value '{0}' is not implemented", kind));
            }
            
            return text;
        }
        
        /// <summary>
        /// Only LocalCopy is labelled as a database; every other kind gets the schema label.
        /// LoadSnapshotViewModel may later overwrite both titles when it falls back to the
        /// DatabaseMapping section.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDatabaseTitle(SnapshotKind kind)
        {
            if (kind == SnapshotKind.LocalCopy)
                return GlossaryRes.Database;
            
            return GlossaryRes.Schema;
        }
        
        /// <summary>
        /// Returns null when the file is missing, when the root or a first-level element is out of
        /// the expected order, or when no provider can be resolved from the Database element.
        /// Otherwise it returns the filled item. XmlException and InvalidOperationException are
        /// absorbed, so a damaged file still yields whatever fields were set before the failure.
        /// Any other exception propagates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ViewModelBase LoadSnapshotViewModel(string filePath)
        {
            if (!File.Exists(filePath))
                return null;
            
            // The item is created before parsing starts so that the catch path can still return it
            // partly filled.
            SnapshotItem settings = new SnapshotItem();
            settings.SetFileName(filePath);
            settings.Title = Path.GetFileName(filePath);
            settings.Path = Path.GetDirectoryName(filePath);
            settings.ArrowImage = XamlImage.LoadFrameworkElement(ServiceManager.Images.GetXaml(837, (SkinColors) 15), 32, 32);
            // Both readers are declared outside the try so that finally can close whichever is
            // still open, including on the early null returns inside the try.
            XmlReader subTree = null;
            XmlTextReader reader = null;
            
            try
            {
                reader = new XmlTextReader(new StreamReader(filePath));
                // A null resolver keeps external DTDs and entities from being fetched. Dropping
                // whitespace matters: each later Read() must land directly on the next sibling
                // element for the name checks to pass.
                reader.XmlResolver = null;
                reader.WhitespaceHandling = WhitespaceHandling.None;
                // Skips the XML declaration and any leading comments so that Name is the root
                // element's name.
                reader.MoveToContent();
                
                if (string.Compare(reader.Name, "DatabaseComparisonSettings", StringComparison.OrdinalIgnoreCase) != 0)
                    return null;
                
                // The Database element must be the root's very first child, or the file is
                // rejected.
                reader.Read();
                
                if (string.Compare(reader.Name, "Database", StringComparison.OrdinalIgnoreCase) != 0)
                    return null;
                
                IDatabaseProvider databaseProvider = null;
                
                // An empty <Database/> has no children to search, so the provider stays null and
                // the file is rejected below.
                if (!reader.IsEmptyElement)
                {
                    subTree = reader.ReadSubtree();
                    
                    if (subTree != null)
                    {
                        // Closing the subtree reader afterwards leaves the outer reader on the
                        // Database end tag, so the next Read() reaches the following sibling.
                        databaseProvider = SnapshotFileLoader.GetDatabaseProvider(reader);
                        subTree.Close();
                        subTree = null;
                    }
                }
                
                if (databaseProvider == null)
                    return null;
                
                // Moves from the Database end tag to the next element, which must be
                // SourceConnectionInfo. An empty source element is accepted but contributes
                // nothing.
                reader.Read();
                
                if (string.Compare(reader.Name, "SourceConnectionInfo", StringComparison.OrdinalIgnoreCase) != 0)
                    return null;
                
                if (!reader.IsEmptyElement)
                {
                    subTree = reader.ReadSubtree();
                    
                    if (subTree != null)
                    {
                        // Positions the subtree reader on the SourceConnectionInfo element itself,
                        // so GetSourceType can read its type attribute.
                        subTree.MoveToContent();
                        settings.SetSourceType(SnapshotFileLoader.GetSourceType(subTree));
                        
                        if (settings.GetSourceType() == SnapshotKind.None)
                            return null;
                        
                        // Icon and titles come from the kind alone and are fixed before any
                        // connection details are read.
                        settings.SourceImage = this.GetImage(settings.GetSourceType(), true);
                        settings.SourceServerTitle = this.GetServerTitle(settings.GetSourceType());
                        settings.SourceDatabaseTitle = this.GetDatabaseTitle(settings.GetSourceType());
                        // Consumes the rest of the source block. Closing the subtree then moves
                        // the outer reader to the SourceConnectionInfo end tag.
                        SnapshotFileLoader.ReadConnectionSettings(this.SnapshotReader(), subTree, settings, true, databaseProvider);
                        subTree.Close();
                        subTree = null;
                    }
                }
                
                // Target handling mirrors the source, but it stores the kind in TargetType and
                // reads connection settings before the kind check.
                reader.Read();
                
                if (string.Compare(reader.Name, "TargetConnectionInfo", StringComparison.OrdinalIgnoreCase) != 0)
                    return null;
                
                if (!reader.IsEmptyElement)
                {
                    subTree = reader.ReadSubtree();
                    
                    if (subTree != null)
                    {
                        subTree.MoveToContent();
                        settings.TargetType = SnapshotFileLoader.GetSourceType(subTree);
                        SnapshotFileLoader.ReadConnectionSettings(this.SnapshotReader(), subTree, settings, false, databaseProvider);
                        
                        if (settings.TargetType == SnapshotKind.None)
                            return null;
                        
                        settings.TargetImage = this.GetImage(settings.TargetType, false);
                        settings.TargetServerTitle = this.GetServerTitle(settings.TargetType);
                        settings.TargetDatabaseTitle = this.GetDatabaseTitle(settings.TargetType);
                        subTree.Close();
                        subTree = null;
                    }
                }
                
                // The mapping fallback runs only when neither connection block produced a database
                // name. It reads forward through the rest of the file for DatabaseMapping, then
                // Mapping, then nested DatabaseMapping entries.
                if (string.IsNullOrEmpty(settings.SourceDatabase) && string.IsNullOrEmpty(settings.TargetDatabase))
                {
                    List<KeyValuePair<string, string>> keyValuePairList = new List<KeyValuePair<string, string>>();
                    
                    while (reader.Read())
                    {
                        if (reader.Name == "DatabaseMapping" && reader.NodeType == XmlNodeType.Element)
                        {
                            // Depth is captured so the inner loop stops at the first node that is
                            // no deeper than this container, which is its end tag.
                            int depth1 = reader.Depth;
                            
                            while (reader.Read() && reader.Depth > depth1)
                            {
                                if (reader.Name == "Mapping" && reader.NodeType == XmlNodeType.Element)
                                {
                                    int depth2 = reader.Depth;
                                    
                                    // Only the first Mapping element is examined; the break after
                                    // this loop ends the search after it.
                                    while (reader.Read() && reader.Depth > depth2)
                                    {
                                        if (reader.Name == "DatabaseMapping" && reader.NodeType == XmlNodeType.Element)
                                        {
                                            string itemA = null;
                                            
                                            if (reader.MoveToAttribute("ItemA"))
                                                itemA = reader.Value;
                                            
                                            string itemB = null;
                                            
                                            if (reader.MoveToAttribute("ItemB"))
                                                itemB = reader.Value;
                                            
                                            // Enabled defaults to true when the attribute is
                                            // absent. An unparsable value such as "yes" makes
                                            // TryParse set the result to false, so that pair is
                                            // dropped.
                                            bool result = true;
                                            
                                            if (reader.MoveToAttribute("Enabled"))
                                                bool.TryParse(reader.Value, out result);
                                            
                                            // A pair counts only if it is enabled and both of its
                                            // item names are non-empty.
                                            if (result && !string.IsNullOrEmpty(itemA) && !string.IsNullOrEmpty(itemB))
                                                keyValuePairList.Add(new KeyValuePair<string, string>(itemA, itemB));
                                        }
                                    }
                                    
                                    break;
                                }
                            }
                            
                            break;
                        }
                    }
                    
                    // Exactly one enabled pair becomes the shown source and target schema. Zero
                    // pairs or several pairs both show the multiple-schemas label and leave the
                    // database fields empty.
                    if (keyValuePairList.Count == 1)
                    {
                        settings.SourceDatabase = keyValuePairList[0].Key;
                        settings.TargetDatabase = keyValuePairList[0].Value;
                        settings.SourceDatabaseTitle = GlossaryRes.Schema + ":";
                        settings.TargetDatabaseTitle = GlossaryRes.Schema + ":";
                    }
                    else
                    {
                        settings.SourceDatabaseTitle = SR.MultipleSchemas;
                        settings.TargetDatabaseTitle = SR.MultipleSchemas;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only malformed XML and reader-state errors are absorbed; everything else is
                // rethrown with its original stack trace.
                if (!(ex is XmlException) && !(ex is InvalidOperationException))
                    throw;
            }
            finally
            {
                // Runs on every path, including the early null returns, so no file handle stays
                // open.
                if (subTree != null)
                    subTree.Close();
                
                if (reader != null)
                    reader.Close();
            }
            
            return settings;
        }
        
        /// <summary>
        /// Scans forward through all nodes, not just direct children, until the first className
        /// element. That element's text is used as the key into IDatabaseProviderService. A
        /// MessageException from the lookup ends the scan with null, as does reaching the end of
        /// input without a className element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IDatabaseProvider GetDatabaseProvider(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && string.Compare(reader.Name, "className", StringComparison.OrdinalIgnoreCase) == 0)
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
        /// Maps the connection element's type attribute to a SnapshotKind. Matching is exact and
        /// case-sensitive, so type="Oracle", any unknown value, or a missing attribute all yield
        /// Server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SnapshotKind GetSourceType(XmlReader reader)
        {
            string type = string.Empty;
            
            if (reader.HasAttributes && reader.MoveToAttribute("type"))
            {
                type = reader.Value;
                // Returning to the element keeps the caller's next Read() walking the element's
                // children instead of starting from an attribute node.
                reader.MoveToElement();
            }
            
            if (type == "oracle")
                return SnapshotKind.Oracle;
            
            if (type == "mysql")
                return SnapshotKind.Mysql;
            
            if (type == "mariadb")
                return SnapshotKind.MariaDB;
            
            if (type == "snapshot")
                return SnapshotKind.Snapshot;
            
            if (type == "sqlcompare")
                return SnapshotKind.SpecifiedRevision;
            
            if (type == "localcopy")
                return SnapshotKind.LocalCopy;
            
            return SnapshotKind.Server;
        }
        
        /// <summary>
        /// Reads every element of one connection block and dispatches on its name. Later elements
        /// can overwrite fields set by earlier ones, so the order in the file decides the final
        /// server and database. str1 holds either the revision text or, after Metadata, the
        /// snapshot folder. flag records that Metadata was seen, which makes a later FileName
        /// resolve inside that folder and causes a revision suffix to be appended at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadConnectionSettings(ISnapshotInfoReader snapshotInfoReader, XmlReader reader, SnapshotItem settings, bool isSourceDB, IDatabaseProvider databaseProvider)
        {
            string str1 = null;
            bool flag = false;
            // Default suffix is the latest-revision label in parentheses. LocalCopy-style and
            // specified-revision elements further down can replace it.
            string str2 = string.Format(" ({0})", StudioSR.LatestRevision);
            
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element)
                    continue;
                
                string name = reader.Name;
                
                if (name == "OracleConnection")
                {
                    SnapshotFileLoader.ReadOracleInfo(reader, settings, isSourceDB, databaseProvider);
                }
                else if (name == "Database")
                {
                    if (isSourceDB)
                        settings.SourceDatabase = reader.ReadString();
                    else
                        settings.TargetDatabase = reader.ReadString();
                }
                else if (name == "Revision")
                {
                    // The revision text is kept in str1 and also treated as a snapshot file path.
                    // A later Metadata element replaces str1.
                    str1 = reader.ReadString();
                    SnapshotFileLoader.ReadSnapshotInfo(snapshotInfoReader, str1, settings, isSourceDB);
                }
                else if (name == "SnapshotId")
                {
                    // new Guid throws FormatException on malformed text, and LoadSnapshotViewModel
                    // does not absorb that exception type.
                    if (isSourceDB)
                        settings.SetSourceSnapshotId(new Guid(reader.ReadString()));
                    else
                        settings.SetTargetSnapshotId(new Guid(reader.ReadString()));
                }
                else if (name == StringResources.Instance.GetString(14892))
                {
                    // ReadMySqlInfo reads on to the end of the block, so no later element in this
                    // block reaches this loop.
                    SnapshotFileLoader.ReadMySqlInfo(reader, settings, isSourceDB);
                }
                else if (name == "FileName")
                {
                    // After Metadata, a FileName is taken relative to the snapshot folder. For
                    // example, folder "Snaps" with FileName "a.snap" reads "Snaps\a.snap". Without
                    // Metadata, the text is used as given.
                    SnapshotFileLoader.ReadSnapshotInfo(snapshotInfoReader, flag ? Path.Combine(str1, reader.ReadString()) : reader.ReadString(), settings, isSourceDB);
                }
                else if (name == "Type")
                {
                    SnapshotFileLoader.ReadAdditionalInfo(reader, settings, isSourceDB);
                }
                else if (name == "DatabaseInfo")
                {
                    SnapshotFileLoader.ReadDatabaseInfo(settings, reader, isSourceDB);
                }
                else if (name == "Metadata")
                {
                    str1 = SnapshotFileLoader.GetSnapshotPath(reader);
                    flag = true;
                }
                else if (name == StringResources.Instance.GetString(15008))
                {
                    str2 = string.Format(" ({0})", StudioSR.LocalCopy);
                }
                else if (name == StringResources.Instance.GetString(15026))
                {
                    // The revision number comes from this element's own text and is placed inside
                    // the specified-revision label.
                    str2 = string.Format(" ({0})", string.Format(StudioSR.SpecifiedRevision, reader.ReadString()));
                }
            }
            
            // The suffix is appended only when a Metadata element was seen. For example, database
            // "Sales" becomes "Sales" followed by the parenthesised label; otherwise the name
            // stays as read.
            if (!flag)
                return;
            
            if (isSourceDB)
                settings.SourceDatabase += str2;
            else
                settings.TargetDatabase += str2;
        }
        
        /// <summary>
        /// The element's own text is the server. The method then reads forward for a Database
        /// element until the SourceConnectionInfo end tag or the end of the reader, which for a
        /// target block is the end of its subtree. Both values must be non-empty, or nothing is
        /// written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadMySqlInfo(XmlReader reader, SnapshotItem settings, bool isSourceDB)
        {
            string server = reader.ReadString();
            string database = string.Empty;
            
            while (reader.Read())
            {
                if (reader.Name == "SourceConnectionInfo" && reader.NodeType == XmlNodeType.EndElement)
                    break;
                
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Database")
                    database = reader.ReadString();
            }
            
            if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(database))
                return;
            
            if (isSourceDB)
            {
                settings.SourceServer = server;
                settings.SourceDatabase = database;
            }
            else
            {
                settings.TargetServer = server;
                settings.TargetDatabase = database;
            }
        }
        
        /// <summary>
        /// Reads forward collecting a ServerName attribute from a DatabaseInfo element and the text
        /// of a Database element. It writes nothing unless both were found, and the server key is
        /// translated into a display name before storing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadDatabaseInfo(SnapshotItem settings, XmlReader reader, bool isSourceDB)
        {
            string str = string.Empty;
            string database = string.Empty;
            
            while (reader.Read())
            {
                // && binds tighter than ||. The loop stops at the DatabaseInfo end tag, or as soon
                // as both the server key and the database are known.
                if (reader.Name == "DatabaseInfo" && reader.NodeType == XmlNodeType.EndElement || 
                    !string.IsNullOrEmpty(str) && !string.IsNullOrEmpty(database))
                    break;
                
                if (reader.NodeType == XmlNodeType.Element)
                {
                    string name = reader.Name;
                    
                    if (name == "DatabaseInfo")
                        str = reader.GetAttribute("ServerName");
                    else if (name == "Database")
                        database = reader.ReadString();
                }
            }
            
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(database))
                return;
            
            if (isSourceDB)
            {
                settings.SourceServer = SnapshotFileLoader.ConvertServerNameFromKeyToValue(str);
                settings.SourceDatabase = database;
            }
            else
            {
                settings.TargetServer = SnapshotFileLoader.ConvertServerNameFromKeyToValue(str);
                settings.TargetDatabase = database;
            }
        }
        
        /// <summary>
        /// Translates a stored server key into a display name by comparing whole strings exactly.
        /// Any key not listed returns an empty string, which the caller then stores as the server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ConvertServerNameFromKeyToValue(string serverName)
        {
            if (serverName == "localhost;localhost\\;.;(local)")
                return SR.ServerNameLocalhost;
            
            if (serverName == "localhost\\sqlexpress;.\\sqlexpress")
                return SR.ServerNameLocalhostSqlExpress;
            
            if (serverName == "localhost\\express;.\\express")
                return SR.ServerNameLocalhostExpress;
            
            if (serverName == "localhost\\sql2005;.\\sql2005")
                return SR.ServerNameLocalhostSql2005;
            
            if (serverName == "localhost\\sql2008;.\\sql2008")
                return SR.ServerNameLocalhostSql2008;
            
            if (serverName == "(local)\\sqlexpress;.\\sqlexpress")
                return SR.ServerNameLocalhostSqlExpressParenthesis;
            
            if (serverName == "(local)\\express;.\\express")
                return SR.ServerNameLocalhostExpressParenthesis;
            
            return string.Empty;
        }
        
        /// <summary>
        /// Treats the element text as a folder. If that folder contains StorageInfo.xml, the
        /// current-revision element under its root supplies the database text and the folder path
        /// becomes the server. A missing folder, file or element, or empty text, leaves the
        /// settings untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadAdditionalInfo(XmlReader reader, SnapshotItem settings, bool isSourceDB)
        {
            string str = reader.ReadString();
            
            if (!Directory.Exists(str))
                return;
            
            string path = Path.Combine(str, "StorageInfo.xml");
            
            if (!File.Exists(path))
                return;
            
            XmlDocument xmlDocument = new XmlDocument();
            // A null resolver keeps the document load from fetching external resources.
            xmlDocument.XmlResolver = null;
            string innerText = string.Empty;
            
            try
            {
                xmlDocument.Load(path);
                XmlElement documentElement = xmlDocument[StringResources.Instance.GetString(15882)];
                
                if (documentElement != null)
                {
                    XmlElement xmlElement = documentElement[StudioSR.NameCurrentRevision];
                    
                    if (xmlElement != null)
                        innerText = xmlElement.InnerText;
                }
            }
            catch (XmlException)
            {
                // Malformed XML is swallowed here, but I/O and access errors from Load propagate
                // to the caller.
                return;
            }
            
            if (string.IsNullOrEmpty(innerText))
                return;
            
            if (isSourceDB)
            {
                settings.SourceServer = str;
                settings.SourceDatabase = innerText;
            }
            else
            {
                settings.TargetServer = str;
                settings.TargetDatabase = innerText;
            }
        }
        
        /// <summary>
        /// Reads forward until a node named Metadata, normally its end tag. It returns the text of
        /// the last Value element met on the way, or null if there was none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetSnapshotPath(XmlReader reader)
        {
            string str = null;
            
            while (reader.Read() && reader.Name != "Metadata")
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "Property")
                    {
                        reader.MoveToContent();
                    }
                    else
                    {
                        if (reader.Name == "Value")
                            str = reader.ReadString();
                    }
                }
            }
            
            return str;
        }
        
        /// <summary>
        /// The server label is the file name without its extension, set even when the file is
        /// missing; "Snaps\a.snap" gives "a". Only an existing file is read through the snapshot
        /// reader, and a null result leaves the database field unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadSnapshotInfo(ISnapshotInfoReader snapshotInfoReader, string fileName, SnapshotItem settings, bool isSourceDB)
        {
            if (isSourceDB)
                settings.SourceServer = Path.GetFileNameWithoutExtension(fileName);
            else
                settings.TargetServer = Path.GetFileNameWithoutExtension(fileName);
            
            if (!File.Exists(fileName))
                return;
            
            if (isSourceDB)
            {
                settings.SetSourceSnapshotInfo(snapshotInfoReader.ReadSnapshotInfo(fileName));
                
                if (settings.GetSourceSnapshotInfo() == null)
                    return;
                
                settings.SourceDatabase = settings.GetSourceSnapshotInfo().DatabaseName;
            }
            else
            {
                settings.SetTargetSnapshotInfo(snapshotInfoReader.ReadSnapshotInfo(fileName));
                
                if (settings.GetTargetSnapshotInfo() == null)
                    return;
                
                settings.TargetDatabase = settings.GetTargetSnapshotInfo().DatabaseName;
            }
        }
        
        /// <summary>
        /// Parses the element text as a connection string using a builder that the provider
        /// creates. The server is the first value found among the Data Source, Server and
        /// DataSource keys, with an SID suffix when a Direct key is present. For example,
        /// "Server=db1;Direct=orcl" gives "db1 (SID: orcl)".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadOracleInfo(XmlReader reader, SnapshotItem settings, bool isSourceDB, IDatabaseProvider databaseProvider)
        {
            DbConnectionStringBuilder connectionInfo = (DbConnectionStringBuilder) ((IFactory) databaseProvider).CreateObject("OracleConnection");
            
            try
            {
                connectionInfo.ConnectionString = reader.ReadString();
                object obj1;
                if (!connectionInfo.TryGetValue("Data Source", out obj1) && !connectionInfo.TryGetValue("Server", out obj1))
                    connectionInfo.TryGetValue("DataSource", out obj1);
                object obj2;
                string str = obj1.ToString();
                
                if (connectionInfo.TryGetValue("Direct", out obj2))
                    str += string.Format(" (SID: {0})", obj2);
                
                if (isSourceDB)
                    settings.SourceServer = str;
                else
                    settings.TargetServer = str;
            }
            catch (ArgumentException ex)
            {
                // A rejected connection string is traced and skipped, so the server field keeps
                // whatever value it had before.
                Tracer.WriteException(ex);
            }
            catch (NotSupportedException ex)
            {
                Tracer.WriteException(ex);
            }
        }
    }
}
