/*
 * Tracks one SQL statement's text and execution results, and turns them into a status message.
 * Assigning new text resets the result fields and, when AutoFormatStatementStatus is on, runs
 * DetectStatus. DetectStatus lexes the leading keywords to choose a message template and marks
 * INSERT, UPDATE and DELETE as DML. Callers then record timings through StartTiming and
 * FinishTiming and set Records, HasError, IsQuery and UserBreak. StatusText and ToString read that
 * state in a fixed priority order to build the final text.
 */
using System;
using Devart.Shell;
using Devart.Shell.Common.Utils;
using Devart.Shell.Utils;
using Devart.SytaTor.LanguageService.Sql;

namespace Devart.SytaTor
{
	public class StatementInfo
	{
		private JallaRel.Data.ISqlStatement sqlStatement;
		private string statementText = string.Empty;
		private bool autoFormatStatementStatus = true;
		private string statusStatementText = string.Empty;
		private string additionalStatusStatementText = string.Empty;
		private bool isQuery = false;
		private bool isDmlStatement = false;
		private double executeTime = 0;
		private double fetchTime = 0;
		private int records = 0;
		private bool hasError = false;
		private bool _userBreak = false;
		
		public string StatementText
		{
			get
			{
				return statementText;
			}
			set 
			{
				// Assigning the same text again does nothing, so the results of the last run
				// survive; new text clears them. Null or empty text clears the template and the
				// DML flag instead of lexing.
				if (this.statementText != value )
				{
					this.statementText = value;
					if (!string.IsNullOrEmpty(statementText))
					{
						if (autoFormatStatementStatus)
							DetectStatus();
					}
					else
					{
						this.statusStatementText = string.Empty;
						this.isDmlStatement = false;
					}
					this.isQuery = false;
					this.executeTime = 0;
					this.fetchTime = 0;
					this.records = 0;
					this.hasError = false;
					this._userBreak = false;

					this.index = 0;
				}
			}
		}
		
		public bool AutoFormatStatementStatus
		{ 
			get{return autoFormatStatementStatus;}
			set
			{
				autoFormatStatementStatus = value;
			}
		}
		private System.Drawing.Point scriptPosition;
		public System.Drawing.Point ScriptPosition
		{
			get
			{
				return scriptPosition;
			}
			set
			{
				scriptPosition = value;
			}
		}
		
		public JallaRel.Data.ISqlStatement SqlStatement
		{
			get{return sqlStatement;}
			set
			{
				sqlStatement = value;
				// A new statement object drops any text added by AppendStatusText; ToString
				// appends that text only for non-query statements.
				this.additionalStatusStatementText = string.Empty;
			}
		}
		
		private int index = 0;
		public int SqlStatementIndex
		{
			get{return index;}
			set{index = value;}
		}
		
		private bool isSimpleQuery = true;
		public bool SimpleQuery
		{
			get{return isSimpleQuery;}
			set{isSimpleQuery = value;}
		}
		
		/// <summary>
		/// Checks run in priority order: user break, then error, then opened query, then the
		/// detected template, then a generic success text.
		/// </summary>
		public string StatusText
		{
			get
			{
				if (this._userBreak)
					return SR.StatementInfo_UserBreak;

				if (this.hasError)
					return SR.StatementInfo_ExecuteFailed;	
	
				if(isQuery)
					return SR.StatementInfo_QueryOpened;

				// When Records is below 0, the template is skipped. For DML statements the
				// template is formatted with the count and a row word: Records 1 picks
				// StatementInfo_Row, and Records 3 picks StatementInfo_Rows.
				if(!string.IsNullOrEmpty(this.statusStatementText) && records > -1)
				{
					if (this.isDmlStatement)
					{
						string row = records == 1 ? SR.StatementInfo_Row : SR.StatementInfo_Rows;
						return String.Format(System.Globalization.CultureInfo.CurrentCulture, this.statusStatementText, records, row); 
					}
					else
						return this.statusStatementText;				
				}
				// Reached when there is no template or the count is negative.
				if (this.isDmlStatement)
					return SR.StatementInfo_DmlSucceded;
				else
					return SR.StatementInfo_StatementSucceded;				
			}
		}
		
		public bool HasError
		{
			get{return hasError;}
			set{hasError = value;}
		}
		
		public bool IsQuery
		{
			get{return isQuery;}
			set{isQuery = value;}
		}
		
		public double ExecuteTime
		{
			get{return executeTime;}
		}
		
		public double FetchTime
		{
			get{return fetchTime;}
		}
		
		public int Records
		{
			get{return records;}
			set{records = value;}
		}
		
		public bool UserBreak
		{
			get{return _userBreak;}
			set{_userBreak = value;}
		}
		
		private long timer = 0;
		public void StartTiming()
		{
			timer = MiscUtils.StartTiming();
		}
		
		public void FinishTiming(TimingMode mode)
		{
			// Rounding to 3 decimals turns values below 0.0005 into 0, which ToString then shows
			// as unknown because 0 is under 0.001. Any mode other than Execute or Fetch discards
			// the measurement.
			double timeValue = Math.Round(MiscUtils.FinishTiming(timer), 3);
			switch (mode)
			{
				case TimingMode.Execute:
					executeTime = timeValue;
					break;
				case TimingMode.Fetch:
					fetchTime = timeValue;
					break;
			}
		}	
						
		public void AppendStatusText(string text)
		{
			// Replaces any earlier extra text rather than adding to it.
			this.additionalStatusStatementText = text;
		}
		public override string ToString()
		{
			System.Text.StringBuilder text = new System.Text.StringBuilder(256);
			text.Append(this.StatusText);
			text.Append(' ');
			if (isQuery)
			{
				// Each time under 0.001 is shown as StatementInfo_UnknownTime. For example,
				// execute 0 and fetch 0.25 give a total of 0.25, an unknown execute time and a
				// fetch time of 0.25.
				double fullTime = executeTime + fetchTime;
				text.AppendFormat(SR.StatementInfo_QueryTime, 
					fullTime < 0.001 ? SR.StatementInfo_UnknownTime : (object)fullTime,
					executeTime < 0.001 ? SR.StatementInfo_UnknownTime : (object)executeTime,
					fetchTime < 0.001 ? SR.StatementInfo_UnknownTime : (object)fetchTime);

				// A negative Records suppresses the records line here, just as it suppresses the
				// template in StatusText.
				if (records >= 0)
				{
					text.Append("\r\n");
					text.AppendFormat(SR.StatementInfo_RecordsSelected, records);
				}
			}
			else
			{
				text.AppendFormat(SR.StatementInfo_ExecuteTime, 
					executeTime < 0.001 ? SR.StatementInfo_UnknownTime : (object)executeTime
					);
				text.Append(this.additionalStatusStatementText);
			}
			
			return text.ToString();
		}


		private void DetectStatus()
		{
			// Only the first token is classified, plus up to three more for CREATE, ALTER and
			// DROP. Keyword texts are compared exactly against the upper-case literals below.
			Devart.SytaTor.LanguageService.Sql.SqlLexer lexer = new Devart.SytaTor.LanguageService.Sql.SqlLexer(statementText, ScanMode.Keyword);
			Devart.SytaTor.LanguageService.Sql.SqlToken token = lexer.Next();
			if (token.type == SqlTokenType.KeyWord)
			{				
							
				switch (token.tokenObj.ToString())
				{
					
					case "SELECT":
						statusStatementText = SR.StatementInfo_QueryOpened;
						break;
				
					case "INSERT":
						isDmlStatement = true;
						// DistinctDmlStatus, true by default, picks a message for each verb. When
						// it is false, all three verbs share StatementInfo_AffectSucceeded.
						statusStatementText = DistinctDmlStatus ? SR.StatementInfo_InsertSucceeded : SR.StatementInfo_AffectSucceeded;
						break;
					
					case "UPDATE":
						isDmlStatement = true;
						statusStatementText = DistinctDmlStatus ? SR.StatementInfo_UpdateSucceeded : SR.StatementInfo_AffectSucceeded;
						break;

					case "DELETE":
						isDmlStatement = true;
						statusStatementText = DistinctDmlStatus ? SR.StatementInfo_DeleteSucceeded : SR.StatementInfo_AffectSucceeded;
						break;
					
					case "CREATE":
						token = lexer.Next();
						if (token.type == SqlTokenType.KeyWord)
						{
							string tokenText = token.tokenObj.ToString();
							// CREATE OR REPLACE is treated as CREATE by reading the object keyword
							// after REPLACE, so "CREATE OR REPLACE VIEW v" gives
							// StatementInfo_ViewCreated. CREATE OR followed by anything else gets
							// an empty template.
							if (tokenText == "OR")
							{
								token = lexer.Next();								
								if (token.tokenObj.ToString() == "REPLACE")
								{
									tokenText = lexer.Next().tokenObj.ToString();
								}
								else
								{
									statusStatementText = string.Empty;
									break;
								}
							}
							if (tokenText == "TABLE")
							{
								statusStatementText = SR.StatementInfo_TableCreated;
							}	
							else if (tokenText == "INDEX")
							{
								statusStatementText = SR.StatementInfo_IndexCreated;
							}	
							else if (tokenText == "VIEW")
							{
								statusStatementText = SR.StatementInfo_ViewCreated;
							}
							else if (tokenText == "PROCEDURE")
							{
								statusStatementText = SR.StatementInfo_ProcedureCreated;
							}
							else if (tokenText == "FUNCTION")
							{
								statusStatementText = SR.StatementInfo_FunctionCreated;
							}
							else if (tokenText == "DATABASE")
							{
								statusStatementText = SR.StatementInfo_DatabaseCreated;
							}
							else if (tokenText == "TRIGGER")
							{
								statusStatementText = SR.StatementInfo_TriggerCreated;
							}
							else if (tokenText == "TYPE")
							{
								// Reads one more token so that TYPE BODY gets its own message; any
								// other next token counts as a plain TYPE. PACKAGE below works the
								// same way.
								if (lexer.Next().tokenObj.ToString() == "BODY")
								{
									statusStatementText = SR.StatementInfo_TypeBodyCreated;
								}
								else
								{
									statusStatementText = SR.StatementInfo_TypeCreated;
								}
							}
							else if (tokenText == "PACKAGE")
							{
								if (lexer.Next().tokenObj.ToString() == "BODY")
								{
									statusStatementText = SR.StatementInfo_PackageBodyCreated;
								}
								else
								{
									statusStatementText = SR.StatementInfo_PackageCreated;
								}
							}
							else
							{
								// Object kinds not listed fall back to the generic created
								// message; ALTER does the same below.
								statusStatementText = SR.StatementInfo_ObjectCreated;
							}
						}
						else
						{
							statusStatementText = string.Empty;
						}
						break;
					
					case "ALTER":
						token = lexer.Next();
						if (token.type == SqlTokenType.KeyWord)
						{
							string tokenText = token.tokenObj.ToString();
							if (tokenText == "TABLE")
							{
								statusStatementText = SR.StatementInfo_TableAltered;
							}	
							else if (tokenText == "VIEW")
							{
								statusStatementText = SR.StatementInfo_ViewAltered;
							}
							else if (tokenText == "PROCEDURE")
							{
								statusStatementText = SR.StatementInfo_ProcedureAltered;
							}
							else if (tokenText == "FUNCTION")
							{
								statusStatementText = SR.StatementInfo_FunctionAltered;
							}
							else
							{
								statusStatementText = SR.StatementInfo_ObjectAltered;
							}
						}
						else
						{
							statusStatementText = string.Empty;
						}
						break;
					
					case "DROP":
						token = lexer.Next();
						if (token.type == SqlTokenType.KeyWord)
						{
							string tokenText = token.tokenObj.ToString();
							if (tokenText == "TABLE")
							{
								statusStatementText = SR.StatementInfo_TableDropped;
							}	
							else if (tokenText == "VIEW")
							{
								statusStatementText = SR.StatementInfo_ViewDropped;
							}
							else if (tokenText == "PROCEDURE")
							{
								statusStatementText = SR.StatementInfo_ProcedureDropped;
							}
							else if (tokenText == "FUNCTION")
							{
								statusStatementText = SR.StatementInfo_FunctionDropped;
							}
							else if (tokenText == "DATABASE")
							{
								statusStatementText = SR.StatementInfo_DatabaseDropped;
							}
							else if (tokenText == "TRIGGER")
							{
								statusStatementText = SR.StatementInfo_TriggerDropped;
							}
							else if (tokenText == "TYPE")
							{
								if (lexer.Next().tokenObj.ToString() == "BODY")
								{
									statusStatementText = SR.StatementInfo_TypeBodyDropped;
								}
								else
								{
									statusStatementText = SR.StatementInfo_TypeDropped;
								}
							}
							else if (tokenText == "PACKAGE")
							{
								if (lexer.Next().tokenObj.ToString() == "BODY")
								{
									statusStatementText = SR.StatementInfo_PackageBodyDropped;
								}
								else
								{
									statusStatementText = SR.StatementInfo_PackageDropped;
								}
							}
						}
						else
						{
							statusStatementText = string.Empty;
						}
						break;
					
					// GRANT and REVOKE need no further tokens. CALL and every unlisted leading
					// keyword get an empty template, so StatusText falls through to its generic
					// success text.
					case "GRANT":
						statusStatementText = SR.StatementInfo_GrantSucceeded;
						break;
					
					case "REVOKE":
						statusStatementText = SR.StatementInfo_RevokeSucceeded;
						break;
					
					case "CALL":
						statusStatementText = string.Empty;
						break;
					default:
						statusStatementText = string.Empty;
						break;
				}
			}
			else
			{
				// A first token that is not a keyword gets an empty template.
				statusStatementText = string.Empty;
			}
		}
		
		/// <summary>
		/// Only DetectStatus reads this flag, so changing it affects the next text assigned, not
		/// the status already detected.
		/// </summary>
		private bool dmlStatus = true;
		public bool DistinctDmlStatus
		{
			get{ return dmlStatus; }
			set{ dmlStatus = value; }
		}
	}
}
