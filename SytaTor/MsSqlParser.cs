/*
 * Defines the MS SQL parser's token numbers, a display-name array indexed by those numbers, and a
 * small table of long-to-long pairs. MsSqlParser builds on SqlParser and the ANTLR runtime. Its
 * public constants are the numbers that MsSqlSyntaxSchema tests in its classification checks and
 * maps in its info-code translation, and TokenNames exposes the name array. TokenFlagTable fills
 * one static Hashtable in its static constructor and hands out that same instance through
 * GetFlagTable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Antlr.Runtime;
using Devart.SytaTor;
using Devart.SytaTor.LanguageService;

/// <summary>
/// The constants are compile-time values, so MsSqlSyntaxSchema compares against them without
/// needing a parser instance.
/// </summary>
public class MsSqlParser : SqlParser
{
    /// <summary>
    /// -1 lies outside TokenNameList's indexes. IsMetaToken counts it as a meta token alongside
    /// whitespace and end of line, and GetTokenType also yields -1 for an info code it does not
    /// recognize.
    /// </summary>
    public const int EofToken = -1;
    /// <summary>
    /// Index 4 of TokenNameList, "Whitespace". GetTokenInfo gives it info code 5, and IsMetaToken
    /// treats it as a meta token.
    /// </summary>
    public const int WhitespaceToken = 4;
    /// <summary>
    /// IsIdentifier accepts it whatever includeKeywords is. GetTokenInfo gives it info code 1, and
    /// GetTokenType(1) returns 5 again.
    /// </summary>
    public const int IdentifierToken = 5;
    /// <summary>
    /// GetTokenInfo gives it info code 3.
    /// </summary>
    public const int StringToken = 6;
    /// <summary>
    /// GetTokenInfo gives it info code 4.
    /// </summary>
    public const int CommentToken = 7;
    /// <summary>
    /// Gets info code 16. IsDelimiter also accepts it by number even when its categories lack the
    /// delimiter bit.
    /// </summary>
    public const int StatementDelimiterToken = 8;
    /// <summary>
    /// The only token IsQuotedIdentifier accepts; its info code is 13.
    /// </summary>
    public const int QuotedIdentifierToken = 9;
    /// <summary>
    /// GetTokenInfo gives it info code 31.
    /// </summary>
    public const int IncompleteToken = 10;
    /// <summary>
    /// GetTokenInfo gives it info code 2.
    /// </summary>
    public const int DecimalNumberToken = 11;
    /// <summary>
    /// Info code 26, which is also the number of LabelBeginToken; the two number spaces stay
    /// separate, so GetTokenType(26) yields 12.
    /// </summary>
    public const int BinaryNumberToken = 12;
    /// <summary>
    /// Info code 32 is the highest code GetTokenInfo assigns, which is why GetTokenType still
    /// treats 32 as a code and passes only larger values through.
    /// </summary>
    public const int IntegerDecimalNumberToken = 13;
    /// <summary>
    /// GetTokenInfo gives it info code 27.
    /// </summary>
    public const int HexadecimalNumberToken = 14;
    /// <summary>
    /// GetTokenInfo gives it info code 28.
    /// </summary>
    public const int MonetaryValueToken = 15;
    /// <summary>
    /// GetTokenInfo gives it info code 29.
    /// </summary>
    public const int NationalStringToken = 16;
    /// <summary>
    /// GetTokenInfo gives it info code 6.
    /// </summary>
    public const int ProgramLabelToken = 17;
    /// <summary>
    /// Keyword, Function and DataType have no branch in GetTokenInfo, so they keep whatever
    /// base.GetTokenInfo returns.
    /// </summary>
    public const int KeywordToken = 18;
    /// <summary>
    /// Like KeywordToken, it has no info code of its own.
    /// </summary>
    public const int FunctionToken = 19;
    /// <summary>
    /// Like KeywordToken, it has no info code of its own.
    /// </summary>
    public const int DataTypeToken = 20;
    /// <summary>
    /// Info code 10; its partner RegionEndToken gets 15.
    /// </summary>
    public const int RegionToken = 21;
    /// <summary>
    /// GetTokenInfo gives it info code 11.
    /// </summary>
    public const int BatchDelimiterToken = 22;
    /// <summary>
    /// No branch in GetTokenInfo, so it keeps the base result.
    /// </summary>
    public const int WrappedToken = 23;
    /// <summary>
    /// GetTokenInfo gives it info code 15.
    /// </summary>
    public const int RegionEndToken = 24;
    /// <summary>
    /// GetTokenInfo gives it info code 18.
    /// </summary>
    public const int ParameterToken = 25;
    /// <summary>
    /// LabelBegin (26) and LabelEnd (27) equal the info codes of BinaryNumberToken and
    /// HexadecimalNumberToken. Passing 26 to GetTokenType therefore returns 12, not 26.
    /// </summary>
    public const int LabelBeginToken = 26;
    /// <summary>
    /// No branch in GetTokenInfo, so it keeps the base result.
    /// </summary>
    public const int LabelEndToken = 27;
    /// <summary>
    /// GetTokenInfo gives it info code 21.
    /// </summary>
    public const int UserVariableToken = 28;
    /// <summary>
    /// GetTokenInfo gives it info code 22.
    /// </summary>
    public const int ServerVariableToken = 29;
    /// <summary>
    /// Matched by IsEOL and IsMetaToken; it has no info code of its own.
    /// </summary>
    public const int EolToken = 30;
    /// <summary>
    /// Percent and Delta close the named range; the first quoted literal, "'abs'", sits at index
    /// 33.
    /// </summary>
    public const int PercentToken = 31;
    /// <summary>
    /// 32 equals the info code given to IntegerDecimalNumberToken, so GetTokenType(32) returns 13
    /// rather than 32.
    /// </summary>
    public const int DeltaToken = 32;

    /// <summary>
    /// Passes the token stream straight to SqlParser.
    /// </summary>
    public MsSqlParser(ITokenStream input)
        : base(input)
    {
        // Sizes the inherited memo array to 4361 slots; as an array of interface references, every
        // slot starts null.
        ruleMemo = new IDictionary[4361];
    }

    public override string[] TokenNames
    {
        // Returns the same static array on every call; readonly fixes the reference but not the
        // elements, so an element changed by any caller is seen by all.
        get { return TokenNameList; }
    }

    public override string GrammarFileName
    {
        // Reports a fixed absolute path; the class only returns the string and never opens the
        // file.
        get { return "D:\\Projects\\Net\\DbTools\\MsSql\\Src\\LanguageService\\MsSql.g"; }
    }

    public override object PerformParse(CodeContext context)
    {
        // Calls Break on the inherited lexer, then returns null, so callers get no result object
        // from this override.
        lexer.Break();
        return null;
    }

    /// <summary>
    /// Indexed by token number. Entries 0 to 3 are the runtime's reserved names, 4 to 32 match the
    /// named constants above one for one ("Whitespace" at 4, "Delta" at 32), and quoted literals
    /// start at 33. Because a literal's number is its position, inserting or removing an entry
    /// shifts the name reported for every later number.
    /// </summary>
    public static readonly string[] TokenNameList = new string[]
    {
        "<invalid>", "<EOR>", "<DOWN>", "<UP>", "Whitespace", "Identifier", "String", "Comment", "StatementDelimiter", "QuotedIdentifier", "Incomplete", "DecimalNumber", "BinaryNumber", "IntegerDecimalNumber", "HexadecimalNumber", "MonetaryValue", "NationalString", "ProgramLabel", "Keyword", "Function", "DataType", "Region", "BatchDelimiter", "Wrapped", "RegionEnd", "Parameter", "LabelBegin", "LabelEnd", "UserVariable", "ServerVariable", "EOL", "Percent", "Delta",
        "'abs'", "'accent_sensitivity'", "'access'", "'acos'", "'activation'", "'active'", "'address'", "'administer'", "'aes'", "'aes_128'", "'aes_192'", "'aes_256'", "'algorithm'", "'all_constraints'", "'all_errormsgs'", "'all_indexes'", "'all_levels'", "'all_results'", "'all_sparse_columns'", "'allow_multiple_event_loss'", "'allow_page_locks'", "'allow_row_locks'", "'allow_single_event_loss'", "'allow_snapshot_isolation'", "'anonymous'", "'ansi_defaults'", "'ansi_null_default'", "'ansi_null_dflt_off'", "'ansi_null_dflt_on'", "'ansi_nulls'", "'ansi_padding'", "'ansi_warnings'", "'app_name'", "'append'", "'application'", "'application_log'", "'application_role_change_password_group'", "'applock_mode'", "'applock_test'", "'apply'", "'arithabort'", "'arithignore'", "'ascii'", "'asin'", "'assembly'", "'assemblyproperty'", "'asymkey_id'", "'asymmetric'", "'atan'", "'atan2'", "'atn2'", "'attach'", "'attach_rebuild_log'", "'audit'", "'audit_change_group'", "'audit_guid'", "'auth_realm'", "'authenticate'", "'authentication'", "'auto'", "'auto_cleanup'", "'auto_close'", "'auto_create_statistics'", "'auto_shrink'", "'auto_update_statistics'", "'auto_update_statistics_async'",
        "'backup_restore_group'", "'base64'", "'basic'", "'batches'", "'batchsize'", "'begin_dialog'", "'bigint'", "'binding'", "'bit_length'", "'blocksize'", "'bounding_box'", "'broker'", "'broker_conversation_group'", "'broker_instance'", "'broker_login_group'", "'buffercount'", "'bulk_logged'",
        "'called'", "'caller'", "'catch'", "'ceiling'", "'cells_per_object'", "'cert_id'", "'certificate'", "'certproperty'", "'change'", "'change_retention'", "'change_tracking'", "'change_tracking_context'", "'changes'", "'character_set'", "'charindex'", "'check_constraints'", "'check_expiration'", "'check_policy'", "'checkalloc'", "'checkcatalog'", "'checkconstraints'", "'checkdb'", "'checkfilegroup'", "'checkident'", "'checktable'", "'classifier_function'", "'cleantable'", "'cleanup'", "'clear'", "'clear_port'", "'codepage'", "'col_length'", "'col_name'", "'collationproperty'", "'collection'", "'column_set'", "'columnproperty'", "'columns'", "'columns_updated'", "'committed'", "'compatibility_level'", "'compression'", "'concat'", "'concat_null_yields_null'", "'concurrencyviolation'", "'context_info'", "'continue_after_error'", "'contract'", "'contract_name'", "'control'", "'conversation'", "'cookie'", "'copy_only'", "'cos'", "'cot'", "'count_rows'", "'counter'", "'create_new'", "'creation_disposition'", "'credential'", "'cryptographic'", "'cryptographic_provider'", "'curdate'", "'current_request_id'", "'cursor_close_on_commit'", "'cursor_default'", "'cursor_status'", "'curtime'",
        "'data_compression'", "'data_purity'", "'database_change_group'", "'database_mirroring'", "'database_mirroring_action_group'", "'database_object_access_group'", "'database_object_change_group'", "'database_object_ownership_change_group'", "'database_object_permission_change_group'", "'database_operation_group'", "'database_ownership_change_group'", "'database_permission_change_group'", "'database_principal_change_group'", "'database_principal_id'", "'database_principal_impersonation_group'", "'database_role_member_change_group'", "'database_snapshot'", "'databaseproperty'", "'databasepropertyex'", "'datafiletype'", "'datalength'", "'dataspace'", "'date_correlation_optimization'", "'datefirst'", "'dateformat'", "'datetime'", "'datetime2'", "'datetimeoffset'", "'dayname'", "'dayofmonth'", "'dayofweek'", "'dayofyear'", "'days'", "'db_chaining'", "'db_id'", "'db_name'", "'dbcc_group'", "'dbreindex'", "'ddl'", "'deadlock_priority'", "'decryptbyasmkey'", "'decryptbycert'", "'decryptbykey'", "'decryptbykeyautoasymkey'", "'decryptbykeyautocert'", "'decryptbypassphrase'", "'decryption'", "'default_database'", "'default_language'", "'default_logon_domain'", "'default_schema'", "'definition'", "'degrees'", "'delay'", "'deleted'", "'delimiter'", "'density_vector'", "'dependents'", "'des'", "'description'", "'desx'", "'dialog'", "'difference'", "'differential'", "'digest'", "'disable'", "'disable_broker'", "'disabled'", "'dm_db_index_physical_stats'", "'drop_existing'", "'dropcleanbuffers'",
        "'elements'", "'emergency'", "'empty'", "'emptyfile'", "'enable'", "'enable_broker'", "'enabled'", "'encryptbyasmkey'", "'encryptbycert'", "'encryptbykey'", "'encryptbypassphrase'", "'encryption'", "'endpoint'", "'error'", "'error_broker_conversations'", "'error_line'", "'error_message'", "'error_number'", "'error_procedure'", "'error_severity'", "'error_state'", "'errorfile'", "'estimateonly'", "'event'", "'event_retention_mode'", "'eventdata'", "'executable'", "'exist'", "'exp'", "'expand'", "'expiredate'", "'expiry_date'", "'explicit'", "'extended_logical_checks'", "'external_access'",
        "'failed_login_group'", "'failover'", "'fan_in'", "'fast'", "'fast_forward'", "'fastfirstrow'", "'fieldterminator'", "'file_id'", "'file_idex'", "'file_name'", "'filegroup'", "'filegroup_id'", "'filegroup_name'", "'filegroupproperty'", "'filegrowth'", "'filelistonly'", "'filename'", "'filepath'", "'fileproperty'", "'filestream'", "'filestream_on'", "'fips_flagger'", "'fire_triggers'", "'firstrow'", "'floor'", "'fmtonly'", "'fn_builtin_permissions'", "'fn_get_sql'", "'fn_helpcollations'", "'fn_listextendedproperty'", "'fn_my_permissions'", "'fn_servershareddrives'", "'fn_trace_geteventinfo'", "'fn_trace_getfilterinfo'", "'fn_trace_getinfo'", "'fn_trace_gettable'", "'fn_virtualfilestats'", "'fn_virtualservernodes'", "'force'", "'force_service_allow_data_loss'", "'forced'", "'forceplan'", "'forceseek'", "'format'", "'formatfile'", "'formatmessage'", "'forward_only'", "'freeproccache'", "'freesessioncache'", "'freesystemcache'", "'fullscan'", "'fulltext'", "'fulltextcatalogproperty'", "'fulltextserviceproperty'",
        "'gb'", "'geography'", "'geography_grid'", "'geometry'", "'geometry_grid'", "'get_transmission_status'", "'getansinull'", "'getdate'", "'getutcdate'", "'governor'", "'grids'", "'group_max_requests'",
        "'has_dbaccess'", "'has_perms_by_name'", "'hash'", "'hashbytes'", "'hashed'", "'header_limit'", "'headeronly'", "'help'", "'hierarchyid'", "'high'", "'hint'", "'histogram'", "'honor_broker_priority'", "'host_id'", "'host_name'", "'hours'", "'http'",
        "'ident_current'", "'ident_incr'", "'ident_seed'", "'identity_value'", "'ifnull'", "'ignore_constraints'", "'ignore_dup_key'", "'ignore_triggers'", "'image'", "'impersonate'", "'implicit_transactions'", "'importance'", "'incremental'", "'index_col'", "'indexdefrag'", "'indexkey_property'", "'indexproperty'", "'infinite'", "'init'", "'initiator'", "'inputbuffer'", "'inserted'", "'instead'", "'integrated'", "'io'", "'is_member'", "'is_srvrolemember'", "'isdate'", "'isnull'", "'isnumeric'",
        "'job'", "'kb'", "'keep'", "'keep_replication'", "'keepdefaults'", "'keepfixed'", "'keepidentity'", "'keepnulls'", "'kerberos'", "'key_guid'", "'key_id'", "'key_source'", "'keys'", "'keyset'", "'kilobytes_per_batch'",
        "'labelonly'", "'lastrow'", "'lcase'", "'len'", "'length'", "'level_1'", "'level_2'", "'level_3'", "'level_4'", "'lifetime'", "'linked'", "'listener_ip'", "'listener_port'", "'loadhistory'", "'lob_compaction'", "'local_service_name'", "'locate'", "'lock_escalation'", "'lock_timeout'", "'log'", "'log10'", "'login'", "'login_change_password_group'", "'login_type'", "'loginproperty'", "'logon'", "'logout_group'", "'logspace'", "'loop'", "'low'", "'ltrim'",
        "'machine'", "'manual'", "'mark'", "'mark_in_use_for_removal'", "'master'", "'matched'", "'max_cpu_percent'", "'max_dispatch_latency'", "'max_dop'", "'max_event_size'", "'max_memory'", "'max_memory_percent'", "'max_queue_readers'", "'max_rollover_files'", "'maxdop'", "'maxerrors'", "'maxrecursion'", "'maxsize'", "'maxtransfersize'", "'mb'", "'mediadescription'", "'medianame'", "'mediapassword'", "'medium'", "'memory_partition_mode'", "'message'", "'message_forward_size'", "'message_forwarding'", "'min_cpu_percent'", "'min_memory_percent'", "'minutes'", "'mirror'", "'mirror_address'", "'mixed'", "'mod'", "'money'", "'monthname'", "'move'", "'multi_user'", "'must_change'",
        "'name'", "'namespace'", "'negotiate'", "'new_account'", "'new_broker'", "'new_password'", "'newalloc'", "'newid'", "'newname'", "'newsequentialid'", "'no_checksum'", "'no_compression'", "'no_event_loss'", "'no_infomsgs'", "'no_truncate'", "'no_wait'", "'nocount'", "'noexec'", "'noformat'", "'noindex'", "'noinit'", "'nolock'", "'norecompute'", "'norecovery'", "'noreseed'", "'noreset'", "'norest'", "'norewind'", "'normal'", "'noskip'", "'notification'", "'notifications'", "'notruncate'", "'nounload'", "'now'", "'nowait'", "'ntext'", "'ntlm'", "'numeric_roundabort'", "'nvarchar'",
        "'object_definition'", "'object_id'", "'object_name'", "'object_schema_name'", "'objectproperty'", "'objectpropertyex'", "'octet_length'", "'offline'", "'old_account'", "'old_password'", "'on_failure'", "'online'", "'open_existing'", "'opentran'", "'operations'", "'optimistic'", "'optimize'", "'original_login'", "'outputbuffer'", "'override'", "'owner'", "'ownership'",
        "'pad_index'", "'page'", "'page_verify'", "'pagecount'", "'paglock'", "'param'", "'parameterization'", "'parsename'", "'parseonly'", "'partition'", "'partitions'", "'partner'", "'password'", "'patindex'", "'pause'", "'per_cpu'", "'per_node'", "'permission_set'", "'permissions'", "'persisted'", "'physical_only'", "'pi'", "'pintable'", "'pool'", "'population'", "'ports'", "'power'", "'priority'", "'priority_level'", "'private'", "'proccache'", "'procedure_name'", "'profile'", "'property'", "'provider'", "'provider_key_name'", "'publishingservername'",
        "'quarter'", "'query'", "'query_governor_cost_limit'", "'queue'", "'queue_delay'", "'quoted_identifier'", "'quotename'",
        "'radians'", "'rand'", "'range'", "'raw'", "'rc2'", "'rc4'", "'rc4_128'", "'read_committed_snapshot'", "'read_only'", "'read_write'", "'read_write_filegroups'", "'readcommitted'", "'readcommittedlock'", "'readonly'", "'readpast'", "'readuncommitted'", "'readwrite'", "'rebuild'", "'receive'", "'recompile'", "'recovery'", "'recursive_triggers'", "'regenerate'", "'related_conversation'", "'related_conversation_group'", "'remote'", "'remote_proc_transactions'", "'remote_service_name'", "'remove'", "'reorganize'", "'repair_allow_data_loss'", "'repair_fast'", "'repair_rebuild'", "'repeat'", "'repeatable'", "'repeatableread'", "'replace'", "'replicate'", "'request_max_cpu_time_sec'", "'request_max_memory_grant_percent'", "'request_memory_grant_timeout_sec'", "'required'", "'resample'", "'reseed'", "'reserve_disk_space'", "'reset'", "'resource'", "'resources'", "'restart'", "'restricted_user'", "'resume'", "'retaindays'", "'retention'", "'reverse'", "'rewind'", "'rewindonly'", "'robust'", "'root'", "'round'", "'route'", "'rowcount_big'", "'rowlock'", "'rows_per_batch'", "'rowsets_only'", "'rowterminator'", "'rowversion'", "'rsa_1024'", "'rsa_2048'", "'rsa_512'", "'rtrim'",
        "'safe'", "'safety'", "'sample'", "'schema_id'", "'schema_name'", "'schema_object_access_group'", "'schema_object_change_group'", "'schema_object_ownership_change_group'", "'schema_object_permission_change_group'", "'schemabinding'", "'scheme'", "'scope_identity'", "'scroll_locks'", "'seconds'", "'secret'", "'security_log'", "'self'", "'send'", "'sent'", "'serializable'", "'server'", "'server_object_change_group'", "'server_object_ownership_change_group'", "'server_object_permission_change_group'", "'server_operation_group'", "'server_permission_change_group'", "'server_principal_change_group'", "'server_principal_impersonation_group'", "'server_role_member_change_group'", "'server_state_change_group'", "'serverproperty'", "'service'", "'service_broker'", "'service_name'", "'session_timeout'", "'sessionproperty'", "'sessions'", "'seterror'", "'settings'", "'show_statistics'", "'showcontig'", "'showplan'", "'showplan_all'", "'showplan_text'", "'showplan_xml'", "'shrinkdatabase'", "'shrinkfile'", "'sid'", "'sign'", "'signature'", "'signbyasymkey'", "'signbycert'", "'simple'", "'sin'", "'single_blob'", "'single_clob'", "'single_nclob'", "'single_user'", "'site'", "'skip'", "'smalldatetime'", "'smallmoney'", "'snapshot'", "'soap'", "'sort_in_tempdb'", "'soundex'", "'source'", "'sp_helplanguage'", "'sparse'", "'spatial'", "'specification'", "'split'", "'sql_variant'", "'sql_variant_property'", "'sqlperf'", "'sqrt'", "'square'", "'ssl'", "'ssl_port'", "'standard'", "'standby'", "'start_date'", "'started'", "'startup_state'", "'stat_header'", "'statistics_norecompute'", "'stats'", "'stats_date'", "'stats_strim'", "'status'", "'statusonly'", "'stop'", "'stop_on_error'", "'stopat'", "'stopatmark'", "'stopbeforemark'", "'stoplist'", "'stopped'", "'str'", "'stuff'", "'subject'", "'subscribe'", "'subscription'", "'successful_login_group'", "'supported'", "'suser_id'", "'suser_name'", "'suser_sid'", "'suser_sname'", "'suspend'", "'switch'", "'switchoffset'", "'symmetric'", "'synonym'", "'sys'", "'sysdatetime'", "'sysdatetimeoffset'", "'sysname'", "'system'", "'sysutcdatetime'",
        "'tableresults'", "'tablock'", "'tablockx'", "'take'", "'tan'", "'tape'", "'target'", "'tb'", "'tcp'", "'tertiary_weights'", "'text'", "'textimage_on'", "'textptr'", "'textvalid'", "'ties'", "'timeout'", "'timer'", "'timestampdiff'", "'tinyint'", "'todatetimeoffset'", "'torn_page_detection'", "'trace'", "'trace_change_group'", "'traceoff'", "'traceon'", "'tracestatus'", "'track_causality'", "'track_columns_updated'", "'tracking'", "'transfer'", "'trigger_nestlevel'", "'triple_des'", "'triple_des_3key'", "'truncateonly'", "'trustworthy'", "'try'", "'tsql'", "'type'", "'type_id'", "'type_name'", "'type_warning'", "'typeproperty'",
        "'ucase'", "'unchecked'", "'uncommitted'", "'unicode'", "'uniqueidentifier'", "'unlimited'", "'unload'", "'unlock'", "'unpintable'", "'unsafe'", "'updateusage'", "'updlock'", "'used'", "'user_id'", "'user_name'", "'useroptions'",
        "'valid_xml'", "'validation'", "'varbinary'", "'verifyonly'", "'verifysignedbyasmkey'", "'verifysignedbycert'", "'view_metadata'", "'views'", "'visibility'",
        "'webmethod'", "'week'", "'well_formed_xml'", "'windows'", "'witness'", "'workload'", "'wsdl'",
        "'xact_abort'", "'xact_state'", "'xlock'", "'xmax'", "'xmin'", "'xml'", "'xml_schema_namespace'", "'xmldata'", "'xmlnamespaces'", "'xmlschema'", "'ymax'", "'ymin'",
        "'go'", "'alter'", "'create'", "'drop'", "'begin'", "'end'", "'~'", "'-'", "'not'", "'+'", "'/'", "'%'", "'*'", "'&'", "'|'", "'^'", "'='", "'<'", "'>'", "'!'", "'and'", "'or'", "'some'", "'any'", "'all'", "'('", "')'", "'in'", "'is'", "'unknown'", "'null'", "'false'", "'true'", "'between'", "'like'", "'escape'", "'exists'", "'.'", "'::'", "'$identity'", "'$rowguid'", "'$partition'", "'{'", "'fn'", "'}'", "'truncate'", "'char'", "'convert'", "'hour'", "'insert'", "'left'", "'month'", "'right'", "'space'", "'user'", "'year'", "'current_date'", "'current_time'", "'default'", "'on'", "'off'", "'current_timestamp'", "'dateadd'", "'datediff'", "','", "'datename'", "'datepart'", "'day'", "'date'", "'minute'", "'second'", "'current_user'", "'nchar'", "'lower'", "'substring'", "'trim'", "'upper'", "'cast'", "'as'", "'coalesce'", "'identity'", "'nullif'", "'session_user'", "'system_user'", "'case'", "'when'", "'then'", "'else'", "'rank'", "'dense_rank'", "'ntile'", "'row_number'", "'changetable'", "'version'", "'binary_checksum'", "'checksum'", "'count'", "'count_big'", "'grouping'", "'sets'", "'cube'", "'rollup'", "'avg'", "'checksum_agg'", "'max'", "'min'", "'sum'", "'stdev'", "'stdevp'", "'var'", "'varp'", "'distinct'", "'over'", "'by'", "'order'", "'asc'", "'desc'", "'contains'", "'containstable'", "'freetext'", "'freetexttable'", "'opendatasource'", "'value'", "'modify'", "'nodes'", "'authorization'", "'collate'", "'float'", "'double'", "'precision'", "'real'", "'int'", "'integer'", "'smallint'", "'bit'", "'decimal'", "'numeric'", "'time'", "'national'", "'character'", "'varying'", "'varchar'", "'binary'", "'timestamp'", "'content'", "'document'",
        "'select'", "'union'", "'except'", "'intersect'", "'into'", "'from'", "'cross'", "'join'", "'outer'", "'pivot'", "'unpivot'", "'openxml'", "'with'", "'inner'", "'full'", "'merge'", "'for'", "'tablesample'", "'percent'", "'rows'", "'noexpand'", "'index'", "'holdlock'", "'where'", "'group'", "'having'", "'compute'", "'browse'", "'path'", "'xsinil'", "'absent'", "'option'", "'plan'", "'use'", "'table'", "'bulk'", "'top'", "'openquery'", "'openrowset'", "'unique'", "'output'", "'$action'", "'values'", "'delete'", "'current'", "'of'", "'global'", "'update'", "'set'", "'write'", "'database'", "'add'", "'file'", "'to'", "'size'", "'local'", "'none'", "'rollback'", "'after'", "'immediate'", "'primary'", "'key'", "'state'", "'schema'", "'object'", "'execute'", "'references'", "'using'", "'data'", "'no'", "'aggregate'", "'returns'", "'external'", "'rowguidcol'", "'check'", "'proc'", "'procedure'", "'out'", "'cursor'", "'exec'", "'continue'", "'shutdown'", "'catalog'", "'language'", "'start'", "'column'", "'fillfactor'", "'row'", "'clustered'", "'nonclustered'", "'include'", "'view'", "'session'", "'action'", "'reconfigure'", "'statistics'", "'function'", "'next'", "'trigger'", "'replication'", "'nocheck'", "'constraint'", "'foreign'", "'cascade'", "'input'", "'return'", "'rule'", "'rowcount'", "'never'", "'sql'", "'role'", "'tran'", "'transaction'", "'distributed'", "'commit'", "'work'", "'save'", "'close'", "'open'", "'backup'", "'restore'", "'without'", "'deny'", "'privileges'", "'checkpoint'", "'connect'", "'connection'", "'revoke'", "'grant'", "'setuser'", "'print'", "'declare'", "'insensitive'", "'scroll'", "'read'", "'only'", "'deallocate'", "'at'", "'revert'", "'fetch'", "'prior'", "'first'", "'last'", "'absolute'", "'relative'", "'raiserror'", "'identity_insert'", "'offsets'", "'textsize'", "'isolation'", "'level'", "'statement'", "'static'", "'dynamic'", "'kill'", "'if'", "'while'", "'break'", "'goto'", "'waitfor'", "'readtext'", "'updatetext'", "'writetext'", "'partial'", "'disk'", "'get'", "'dbcc'", "'free'"
    };
}

/// <summary>
/// Keeps a fixed set of long-to-long pairs in one static Hashtable, shared by every caller in the
/// process.
/// </summary>
internal class TokenFlagTable
{
    /// <summary>
    /// The non-generic Hashtable stores keys and values boxed as objects, so callers must cast
    /// values back to long.
    /// </summary>
    private static Hashtable _hashtable;

    /// <summary>
    /// Runs once, before the class is first used, so the table is filled before GetFlagTable can
    /// hand it out.
    /// </summary>
    static TokenFlagTable()
    {
        _hashtable = new Hashtable();
        // Keys are boxed longs, and a boxed value's Equals checks type as well as value, so
        // looking up the int 1 will not find the key 1L; lookups must use long values. Add throws
        // ArgumentException on a repeated key, so each key here must be distinct.
        _hashtable.Add(1L, 19840L);
        _hashtable.Add(16384L, 2100608L);
        // Keys 128 and 256 both map to 32; values may repeat, and only keys must be unique.
        _hashtable.Add(128L, 32L);
        _hashtable.Add(256L, 32L);
    }

    public static Hashtable GetFlagTable()
    {
        // Returns the table itself, not a copy, so a change made through it by one caller is
        // visible to every later caller.
        return _hashtable;
    }
}
