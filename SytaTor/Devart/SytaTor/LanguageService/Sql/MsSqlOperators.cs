/*
 * Builds the operator tables for the MsSql dialect on top of the Operators base class. Each
 * operator's source text is mapped to an operator name, and each name gets an integer priority
 * level. One instance is created lazily through Instance. Its private constructor first fills the
 * text and priority tables in Build, then marks Xor as a group operator and four names as clause
 * operators. The tables live in base-class fields, so every caller of Instance works with the same
 * populated object.
 */
using Devart.SytaTor.LanguageService.SelectStatement;

namespace Devart.SytaTor.LanguageService.Sql
{
    /// <summary>
    /// Represents an enumeration of SQL operators.
    /// </summary>
    public class MsSqlOperators : Operators
    {
        /// <summary>
        /// Holds the single object handed out by Instance; it stays null until that getter is first
        /// read.
        /// </summary>
        private static MsSqlOperators _instance;

        /// <summary>
        /// Private, so the only way to get an object is through Instance.
        /// </summary>
        private MsSqlOperators()
        {
            Build();
            // groupOperators and clauseOperators receive operator names, which are the values in
            // operatorConstants, not source text; "Xor" is the name Build gives to the text "xor".
            groupOperators.Add("Xor");
            // Each of these four names is a value Build maps text to; for example, both "regexp"
            // and "rlike" map to Regexp.
            clauseOperators.Add("Exists");
            clauseOperators.Add("Regexp");
            clauseOperators.Add("NotRegexp");
            clauseOperators.Add("SoundsLike");
        }

        /// <summary>
        /// Gets the instance of the MsSqlOperators class
        /// </summary>
        public static MsSqlOperators Instance
        {
            get
            {
                // Only the first read constructs the object; every later read returns it
                // unchanged, so the tables are filled once and then reused.
                if (_instance == null)
                    _instance = new MsSqlOperators();

                return _instance;
            }
        }

        /// <summary>
        /// Builds and populates specified lists of operators.
        /// </summary>
        private void Build()
        {
            // ik is the running priority level. ++ik opens a new, higher level, while a plain ik
            // puts a name on the same level as the entry before it, so levels run from 0 for None
            // up to 16 for Binary.
            int ik = 0;
            // A single space is the text for None, which gets level 0.
            operatorConstants.Add(" ", "None");
            operatorPriority.Add("None", ik);
            operatorConstants.Add(":=", "Assignment");
            operatorPriority.Add("Assignment", ++ik);
            // Several texts can share one name, as "||" and "or" both map to Or; priorities are
            // keyed by name, so each such group has one priority entry.
            operatorConstants.Add("||", "Or");
            operatorConstants.Add("or", "Or");
            operatorPriority.Add("Or", ++ik);
            operatorConstants.Add("xor", "Xor");
            operatorPriority.Add("Xor", ++ik);
            operatorConstants.Add("&&", "And");
            operatorConstants.Add("and", "And");
            operatorPriority.Add("And", ++ik);
            operatorConstants.Add("not", "Not");
            operatorPriority.Add("Not", ++ik);
            operatorConstants.Add("between", "Between");
            operatorConstants.Add("not between", "NotBetween");
            // Between and NotBetween share level 6. The lowercase keys case, when, then and else
            // go into the priority table at that same level and have no entry in
            // operatorConstants.
            operatorPriority.Add("Between", ++ik);
            operatorPriority.Add("NotBetween", ik);
            operatorPriority.Add("case", ik);
            operatorPriority.Add("when", ik);
            operatorPriority.Add("then", ik);
            operatorPriority.Add("else", ik);

            // All comparison and matching texts are registered before their priorities. "<>" and
            // "!=" both map to NotEquality, and negated forms such as "not like" are separate
            // multi-word keys.
            operatorConstants.Add("=", "Equality");
            operatorConstants.Add(">=", "GreaterOrEqual");
            operatorConstants.Add(">", "Greater");
            operatorConstants.Add("<=", "LesserOrEqual");
            operatorConstants.Add("<", "Lesser");
            operatorConstants.Add("<>", "NotEquality");
            operatorConstants.Add("!=", "NotEquality");
            operatorConstants.Add("is", "Is");
            operatorConstants.Add("is not", "IsNot");
            operatorConstants.Add("like", "Like");
            operatorConstants.Add("not like", "NotLike");
            operatorConstants.Add("sounds like", "SoundsLike");
            operatorConstants.Add("regexp", "Regexp");
            operatorConstants.Add("rlike", "Regexp");
            operatorConstants.Add("not regexp", "NotRegexp");
            operatorConstants.Add("not rlike", "NotRegexp");
            operatorConstants.Add("in", "In");
            operatorConstants.Add("not in", "NotIn");
            operatorConstants.Add("exists", "Exists");
            
            // Every comparison and matching name gets level 7, so Equality, Like, In and Exists
            // all rank equally.
            operatorPriority.Add("Equality", ++ik);
            operatorPriority.Add("GreaterOrEqual", ik);
            operatorPriority.Add("Greater", ik);
            operatorPriority.Add("LesserOrEqual", ik);
            operatorPriority.Add("Lesser", ik);
            operatorPriority.Add("NotEquality", ik);
            operatorPriority.Add("Is", ik);
            operatorPriority.Add("IsNot", ik);
            operatorPriority.Add("Like", ik);
            operatorPriority.Add("NotLike", ik);
            operatorPriority.Add("SoundsLike", ik);
            operatorPriority.Add("Regexp", ik);
            operatorPriority.Add("NotRegexp", ik);
            operatorPriority.Add("In", ik);
            operatorPriority.Add("NotIn", ik);
            operatorPriority.Add("Exists", ik);

            operatorConstants.Add("|", "BitwiseOr");
            operatorPriority.Add("BitwiseOr", ++ik);

            operatorConstants.Add("&", "BitwiseAnd");
            operatorPriority.Add("BitwiseAnd", ++ik);

            operatorConstants.Add("<<", "ShiftLift");
            operatorConstants.Add(">>", "ShiftRight");
            operatorPriority.Add("ShiftLift", ++ik);
            operatorPriority.Add("ShiftRight", ik);

            operatorConstants.Add("+", "Plus");
            operatorConstants.Add("-", "Minus");
            // Worked example: in a + b * c, Plus has level 11 and Multiply has level 12, one level
            // higher.
            operatorPriority.Add("Plus", ++ik);
            operatorPriority.Add("Minus", ik);

            operatorConstants.Add("*", "Multiply");
            operatorConstants.Add("/", "Division");
            operatorConstants.Add("div", "Div");
            // "%" maps to IntDivision and "div" to Div; both sit on level 12 with Multiply,
            // Division and Mod.
            operatorConstants.Add("%", "IntDivision");
            operatorConstants.Add("mod", "Mod");
            operatorPriority.Add("Multiply", ++ik);
            operatorPriority.Add("Division", ik);
            operatorPriority.Add("Div", ik);
            operatorPriority.Add("IntDivision", ik);
            operatorPriority.Add("Mod", ik);

            operatorConstants.Add("^", "BitwiseXor");
            operatorPriority.Add("BitwiseXor", ++ik);

            // The texts "~", "!" and "binary" each get a level of their own, 14, 15 and 16, which
            // are the highest in the table.
            operatorConstants.Add("~", "BitwiseInversion");
            operatorPriority.Add("BitwiseInversion", ++ik);
            operatorConstants.Add("!", "Inversion");
            operatorPriority.Add("Inversion", ++ik);
            operatorConstants.Add("binary", "Binary");
            operatorPriority.Add("Binary", ++ik);
        }

    }
}
