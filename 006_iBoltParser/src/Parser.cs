/*
 * Checks an expression typed into a text buffer and converts expressions between three textual
 * forms. Parse tokenizes the text, and ParseBuild turns the tokens into a flat list of
 * ExpressionCell records whose parent IDs form a tree. ParseValidityBrackets then checks
 * parentheses and argument counts, and ParseValidityLevelType infers a one-letter result type
 * level by level. Highlights and errors are collected in TokensToColor, and function names and
 * TRUE/FALSE are rewritten in the buffer. The conversion methods swap names for tagged lookups and
 * back, pulling object data through the OnRequestObjData handler; Parse resets its own fields on
 * each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Utilities;

namespace iBoltParser
{
    /// <summary>
    /// One tokenizer and one set of parse and conversion fields serve every public method, so an
    /// instance runs one parse or conversion at a time; Parse and DepExp2DevExp each replace the
    /// tokenizer.
    /// </summary>
    public class Parser : IGetObjData
    {
        const string ExpectedResultKey = "ExpectedResultKey";
        /// <summary>
        /// Buffer property under which Parse stores the inferred result type letter once the
        /// bracket check passes; a failed type inference stores the empty string.
        /// </summary>
        const string RETURNED_RESULT_KEY = "ReturnedResultKey";
        /// <summary>
        /// Buffer property expected to hold the directory that contains FunctionDescription.xml;
        /// the buffer constructor and InitParser read it.
        /// </summary>
        const string FUNCDESCFILEPATHKEY = "FuncDescFilePathKey";
        const string FUNCDESCFILENAME = "FunctionDescription.xml";

        #region Expression Manipulation Members
        /// <summary>
        /// Marks both ends of each tagged lookup in a development expression; DevExpManipulation
        /// pairs each tag with the next one, so a tag without a partner ends the conversion loop.
        /// </summary>
        const string ExpressionTag = "<#!%@$>";
        /// <summary>
        /// Lookup names written after the opening tag to say which repository a tagged lookup
        /// resolves against; GetObjExpressionTag writes them and GetStartPosition reads them back,
        /// testing them in this order.
        /// </summary>
        const string getVariableName = "getVarName";
        const string getODSName = "getODSName";
        const string getUDSName = "getUDSName";
        const string getPSSName = "getPSSName";
        const string getConverterName = "getConverterName";
        const string getNodeName = "getNodeName";
        const string getFlowName = "getFlowName";
        /// <summary>
        /// Put on both sides of ODS, UDS, PSS and converter names in runtime expressions by
        /// GetRuntimeExpression.
        /// </summary>
        const string nameRapper = "'''''";
        #endregion

        /// <summary>
        /// The buffer being parsed; Parse colors spans in its current snapshot and may rewrite its
        /// text, so it must be set through the buffer constructor or InitParser before Parse runs.
        /// </summary>
        ITextBuffer _buffer;
        Tokenizer tokenizer;
        /// <summary>
        /// Next cell ID; it restarts at 1 for each parse, so no cell has ID 0, which is the parent
        /// ID of the top level.
        /// </summary>
        int _lastID;
        /// <summary>
        /// Once any stage sets this, Parse skips the later checking stages.
        /// </summary>
        bool _errorFound;
        // How far earlier rewrites in this parse have moved the buffer from the parsed text.
        int _offset;
        
        /// <summary>
        /// Directory of FunctionDescription.xml as read from the buffer property; it stays null
        /// when the buffer lacks that property.
        /// </summary>
        string FuncDescFilePath;

        #region Expression Manipulation Members
        /// <summary>
        /// Conversion context. DevExp2RuntimeExp fills direction, expected type and the flow and BP
        /// IDs; DepExp2DevExp fills the IDs; OBJDepString may override the IDs from a flow
        /// variable's own fields and sets varExpectedType from the lookup result.
        /// </summary>
        string expressionDirection;
        string expressionExpectedType;
        string varBPID;
        string varFlowID;
        string varExpectedType;
        #endregion

        /// <summary>
        /// Lookup callback for object data. It is invoked without a null check, so a handler must
        /// be attached through OnRequestObjData before any variable or object is typed or
        /// converted, or the call throws NullReferenceException; with several handlers the last
        /// one's return value is used.
        /// </summary>
        private event GetObjData PullObjData;
        public event GetObjData OnRequestObjData
        {
            add
            {
                this.PullObjData += value;
            }
            remove
            {
                this.PullObjData -= value;
            }
        }

        /// <summary>
        /// Output of Parse: each entry is either a colored span with a token kind or an error span
        /// with a message. Parse assigns a new list, so a reference taken from TokensToColor before
        /// a parse doesn't see that parse's entries.
        /// </summary>
        List<MagicTokenSpan> tokensToColor = new List<MagicTokenSpan>();
        public List<MagicTokenSpan> TokensToColor { get { return this.tokensToColor; } }

        
        /// <summary>
        /// Leaves the parser with no buffer and no function data loaded; InitParser must run before
        /// Parse.
        /// </summary>
        public Parser()
        {
        }

        /// <summary>
        /// Attaches the buffer and loads the function descriptions from the directory in the
        /// buffer's FuncDescFilePathKey property; if the property is absent the path is null and
        /// Path.Combine throws ArgumentNullException.
        /// </summary>
        public Parser(ITextBuffer buffer)
        {
            this._buffer = buffer;
            this._buffer.Properties.TryGetProperty<string>(FUNCDESCFILEPATHKEY, out FuncDescFilePath);
            Globals.LoadFuntionDataFromXML(Path.Combine(this.FuncDescFilePath,FUNCDESCFILENAME));
        }

        /// <summary>
        /// Loads the function descriptions from the given directory without attaching a buffer,
        /// which suits the conversion methods since they never touch _buffer; the path is not kept
        /// in the FuncDescFilePath field.
        /// </summary>
        public Parser(string FuncDescFilePath)
        {
            Globals.LoadFuntionDataFromXML(Path.Combine(FuncDescFilePath, FUNCDESCFILENAME));
        }

        /// <summary>
        /// Same setup as the buffer constructor, for an instance made without one; calling it again
        /// switches buffers and reloads the function data.
        /// </summary>
        public void InitParser(ITextBuffer buff)
        {
            this._buffer = buff;
            this._buffer.Properties.TryGetProperty<string>(FUNCDESCFILEPATHKEY, out FuncDescFilePath);
            Globals.LoadFuntionDataFromXML(Path.Combine(this.FuncDescFilePath, FUNCDESCFILENAME));
        }

        /// <summary>
        /// Runs three stages, each only if the previous one found no error: tree building, then
        /// bracket and argument count checks, then type inference. ExpectedResultType is a
        /// one-letter type code compared with the inferred one; a mismatch adds an error span over
        /// the whole current snapshot.
        /// </summary>
        public void Parse(string text2Parse, string ExpectedResultType)
        {
            List<ExpressionCell> expression = new List<ExpressionCell>();
            tokenizer = new Tokenizer(text2Parse, Globals.FunctionNames);
            // Resetting the color list, the ID counter, the error flag and the edit offset keeps
            // results and positions from an earlier parse out of this one.
            tokensToColor = new List<MagicTokenSpan>();
            _lastID = 1;
            _errorFound = false;
            _offset = 0;

            // ParseBuild reads the current token before advancing, so the first token must be
            // fetched here.
            tokenizer.NextToken();

            bool endCondition = false;
            string Expectedret;
            Expectedret = ExpectedResultType;
            string returnedret;
            returnedret = string.Empty;

            // Top-level cells get parent ID 0.
            expression = ParseBuild(expression, 0, out endCondition, false);

            if (!_errorFound)
            {
                _errorFound = !ParseValidityBrackets(expression, 0);
                if (!_errorFound)
                {
                    _errorFound = !(ParseValidityLevelType(expression, 0, out returnedret));
                    // A function that returns "O" is reported as "A" by ParseValidityLevelType, so an
                    // expected "O" accepts an "A" result.
                    if (Expectedret == "O" && returnedret == "A")
                    {
                        returnedret = "O";
                    }
                    if (!_errorFound && (Expectedret != returnedret))
                    {
                        // The snapshot is read after this parse's rewrites, so the span covers the
                        // whole edited text.
                        Span specialSpan = new Span(0, _buffer.CurrentSnapshot.Length);
                        this.TokensToColor.Add(new MagicTokenSpan(specialSpan, _buffer.CurrentSnapshot, "Mismatch in Expression Result"));
                    }

                    Globals.SetPropertyValue(RETURNED_RESULT_KEY, returnedret, this._buffer);
                }
            }
        }

        /// <summary>
        /// Applies one rewrite of a token at a position in the parsed text. The span is moved by
        /// _offset, and _offset then grows by the length change so later calls land right. Example:
        /// TRUE at 0 becomes 'TRUE'LOG, adding 5, so a token at 10 in the parsed text is edited at
        /// 15. Text already equal to the replacement is left alone; equal strings have equal
        /// length, so it adds nothing to _offset.
        /// </summary>
        private void EditTextInBuffer(Span span, string text, bool deleteFirst)
        {
            span = new Span(span.Start + _offset, span.Length);
            _offset += text.Length - span.Length;
            // Reads what the buffer holds at the shifted span now, after earlier rewrites.
            string currText = _buffer.CurrentSnapshot.GetText(span);
            if (!currText.Equals(text))
            {
                if (!deleteFirst)
                {
                    // EditReplace is set on the buffer only while the edit is applied, so anything
                    // reading the buffer's properties during the change sees it.
                    Globals.SetPropertyValue("EditReplace", true, _buffer);
                    _buffer.Replace(span, text);
                    _buffer.Properties.RemoveProperty("EditReplace");
                }
                else
                {
                    Globals.SetPropertyValue("EditReplace", true, _buffer);
                    _buffer.Delete(span);
                    // Deleting and then inserting is used where the replacement length differs
                    // from the span, as for TRUE becoming 'TRUE'LOG; spans are positions in the
                    // parsed text, so each is moved by _offset, the length the earlier rewrites
                    // of this parse added.
                    _buffer.Insert(span.Start, text);
                    _buffer.Properties.RemoveProperty("EditReplace");
                }
            }
        }

        /// <summary>
        /// Builds the cell tree for one level, reading tokens until the level ends. A nested cell
        /// (_isNested, empty value) stands for a sub-expression, and its children carry its ID as
        /// _parentID. A group becomes a nested cell holding the open paren, the inner cells and the
        /// close paren. A call becomes a nested cell holding the name, the open paren, one nested
        /// cell per argument with commas between, and the close paren. When isFunction is true the
        /// current token is the function name. endCondition tells callers to stop, at end of
        /// formula or on an error.
        /// </summary>
        private List<ExpressionCell> ParseBuild(List<ExpressionCell> exp, int parentID, out bool endCondition, bool isFunction)
        {
            // countArguments is the fixed or minimum argument count, and maximumArgs the maximum,
            // 0 for fixed-count functions; argsCounter counts arguments started in this frame;
            // operateOnComma makes the next iteration read the current token again.
            int countArguments = 0;
            int maximumArgs = 0;
            int argsCounter = 0;
            bool firstFlag = false;
            bool operateOnComma = false;
            bool conStrequireEditorColor = false;
            int i;
            endCondition = false;
            ExpressionCell subCell;

            while (!endCondition && tokenizer.type != Globals.eTokenType.end_of_formula)
            {
                // Every buffer position here is the tokenizer's start position minus 1. A
                // zero-length token still gets a one-character span so an error can be shown at
                // it.
                int tokenLength = tokenizer.value.Length > 0 ? tokenizer.value.Length : 1;
                Span sp = new Span(tokenizer.startpos - 1, tokenLength);
                // An ID is taken for every token, even when this cell is later replaced or
                // dropped, so IDs are unique but not contiguous.
                subCell = new ExpressionCell(parentID, _lastID++, tokenizer.value.ToString(), tokenizer.type, false, sp);


                // On a function frame's first token the argument counts come from the function's
                // description, looked up by lowercased name. MaxArgNum 0 means the count is fixed
                // at the number of described parameters; otherwise MinArgNum and MaxArgNum give a
                // range.
                if (!firstFlag)
                {
                    firstFlag = true;
                    if (isFunction)
                    {
                        //here we set fixed number of argument lets say n
                        if (int.Parse((Globals.FunctionDataDic[tokenizer.value.ToString().ToLower()]).MaxArgNum) == 0 )
                        {
                            countArguments = ((Globals.FunctionDataDic[tokenizer.value.ToString().ToLower()]).Parameters).Count;

                        }
                        else //here we set maximum number of argument lets say n
                        {
                            countArguments = (int.Parse((Globals.FunctionDataDic[tokenizer.value.ToString().ToLower()]).MinArgNum)); 
                            maximumArgs = (int.Parse((Globals.FunctionDataDic[tokenizer.value.ToString().ToLower()]).MaxArgNum));
                        }
                    }
                }
                else
                {
                    // A function token after the first one in a function frame starts an argument
                    // that is itself a call. isFunction is cleared so the switch takes the nesting
                    // branch, and conStrequireEditorColor restores it once that call has been
                    // built.
                    if (isFunction)
                    {
                        if (tokenizer.type == Globals.eTokenType.function)
                        {
                            conStrequireEditorColor = true;
                            isFunction = false;
                        }
                    }
                }

                switch (tokenizer.type)
                {
                    // With isFunction set, this frame owns the call: the name is colored and
                    // uppercased in the buffer, an open paren must follow, and the first argument,
                    // if the function takes any, is parsed under its own nested cell.
                    case Globals.eTokenType.function:
                        if (isFunction)
                        {
                            exp.Add(subCell);

                            Span tokenSpan = GetSpanOfSubstring(tokenizer.startpos - 1, tokenizer.startpos - 1 + tokenizer.value.Length);
                            this.TokensToColor.Add(new MagicTokenSpan(tokenSpan, MagicLanguageTokens.Function, _buffer.CurrentSnapshot));
                            // Uppercasing keeps the length, so it adds nothing to _offset.
                            this.EditTextInBuffer(tokenSpan, tokenizer.value.ToString().ToUpper(), false);

                            tokenizer.NextToken();
                            if (tokenizer.type != Globals.eTokenType.open_parenthesis)
                            {
                                endCondition = true;
                                _errorFound = true;
                                this.TokensToColor.Add(new MagicTokenSpan(sp, _buffer.CurrentSnapshot, "Error#1-illegal token, expected open parenthesis"));
                                return exp;
                            }
                            subCell = new ExpressionCell(parentID, _lastID++, tokenizer.value.ToString(), tokenizer.type, false, sp);
                            exp.Add(subCell);
                            tokenizer.NextToken();
                            // For a function that takes arguments, the token after the open paren
                            // must start the first argument; a close paren or comma there is
                            // Error#1.1. For one that takes none, a close paren sets
                            // operateOnComma so the end-of-loop NextToken is skipped and the next
                            // iteration files that paren.
                            if (countArguments > 0)
                            {
                                if (tokenizer.type != Globals.eTokenType.close_parenthesis && tokenizer.type != Globals.eTokenType.comma) // This for handling function with 0 argument 
                                {
                                    argsCounter++;
                                    subCell = new ExpressionCell(parentID, _lastID++, string.Empty, Globals.eTokenType.none, true, sp);
                                    exp.Add(subCell);
                                    // The nested frame returns at the comma or close paren that
                                    // ends the argument, having already filed that delimiter at
                                    // this call's level.
                                    exp = ParseBuild(exp, _lastID - 1, out endCondition, false);
                                }
                                else
                                {
                                    endCondition = true;
                                    _errorFound = true;
                                    this.tokensToColor.Add(new MagicTokenSpan(sp, _buffer.CurrentSnapshot, "Error#1.1- illegal token ,function do not take 0 arguments "));
                                    return exp;
                                }
                            }
                            else if (tokenizer.type == Globals.eTokenType.close_parenthesis) // This for handling function with 0 argument 
                            {
                                operateOnComma = true;
                            }
                        }
                        else
                        {
                            // Outside a function frame, a function token opens a nested cell and a
                            // frame with isFunction true that builds the call. When the token
                            // arrived as an argument of the current call (conStrequireEditorColor
                            // set), false is passed instead, so the new frame meets the same token
                            // with isFunction clear and adds one more nested cell before the
                            // call's own frame.
                            subCell = new ExpressionCell(parentID, _lastID++, string.Empty, Globals.eTokenType.none, true, sp);
                            exp.Add(subCell);

                            exp = ParseBuild(exp, _lastID - 1, out endCondition, !(conStrequireEditorColor));
                            // here we noticed that we are at second level of function so we have to turn of the conStr .
                            if (conStrequireEditorColor)
                            {
                                // Restoring isFunction lets this frame handle the call's remaining
                                // arguments again.
                                isFunction = true;
                            }
                        }

                        break;

                    // A group becomes a nested cell whose children are the open paren, the inner
                    // cells and the close paren. In a function frame the paren isn't consumed
                    // here; the nested frame meets it again as its first token and builds the
                    // group one level deeper.
                    case Globals.eTokenType.open_parenthesis:
                        subCell = new ExpressionCell(parentID, _lastID++, string.Empty, Globals.eTokenType.none, true, sp);
                        exp.Add(subCell);
                        i = subCell._id;

                        if (!isFunction)
                        {
                            subCell = new ExpressionCell(i, _lastID++, tokenizer.value.ToString(), tokenizer.type, false, sp);
                            exp.Add(subCell);

                            tokenizer.NextToken();
                        }

                        exp = ParseBuild(exp, i, out endCondition, false);
                        break;

                    // A close paren ends this level. If the level holds an open paren, the close
                    // paren joins it; otherwise the level is an argument or other nested cell, and
                    // the close paren goes to that cell's parent, the level of the enclosing call
                    // or group. At the top level no cell has ID 0, so an unmatched close paren
                    // there is Error#2.
                    case Globals.eTokenType.close_parenthesis:

                        if ((exp.Where(_QCell => _QCell._parentID == parentID && _QCell._type == Globals.eTokenType.open_parenthesis)).Count() > 0)
                        {
                            subCell = new ExpressionCell(parentID, _lastID++, tokenizer.value.ToString(), tokenizer.type, false, sp);
                            exp.Add(subCell);
                            return exp;
                        }
                        else if ((exp.Where(_QCell => _QCell._id == parentID)).Count() > 0)
                        {
                            i = exp.Where(_QCell => _QCell._id == parentID).First()._parentID;
                            subCell = new ExpressionCell(i, _lastID++, tokenizer.value.ToString(), tokenizer.type, false, sp);
                            exp.Add(subCell);
                            return exp;
                        }
                        else
                        {
                            endCondition = true;

                            _errorFound = true;
                            this.tokensToColor.Add(new MagicTokenSpan(sp, _buffer.CurrentSnapshot, "Error#2- illegal Closing parenthesis token"));
                            return exp;
                        }

                    // A comma ends the current argument and is filed at the parent of this level's
                    // nested cell, which for an argument is the call's level, where
                    // ParseValidityBrackets counts it. At the top level no cell has ID 0, so the
                    // comma is Error#3.
                    case Globals.eTokenType.comma:

                        if ((exp.Where(_QCell => _QCell._id == parentID)).Count() > 0)
                        {
                            i = exp.Where(_QCell => _QCell._id == parentID).First()._parentID;
                            subCell = new ExpressionCell(i, _lastID++, tokenizer.value.ToString(), tokenizer.type, false, sp);
                            exp.Add(subCell);
                            return exp;
                        }
                        else
                        {
                            endCondition = true;
                            _errorFound = true;
                            this.tokensToColor.Add(new MagicTokenSpan(sp, _buffer.CurrentSnapshot, "Error#3 - illegal Comma token"));
                            return exp;
                        }

                    // TRUE and FALSE are colored as function tokens.
                    case Globals.eTokenType.value_true:
                    case Globals.eTokenType.value_false:
                        Span sp1 = GetSpanOfSubstring(tokenizer.startpos - 1, tokenizer.startpos - 1 + tokenizer.value.Length);
                        this.tokensToColor.Add(new MagicTokenSpan(sp1, MagicLanguageTokens.Function, _buffer.CurrentSnapshot));

                        if (!isFunction)
                        {
                            // The buffer text is rewritten to the quoted logical literal form; the
                            // cell keeps the original token text. A function's argument is
                            // rewritten once, by the nested call below that reads it.
                            EditTextInBuffer(sp1, tokenizer.type == Globals.eTokenType.value_true ? "\'TRUE\'LOG" : "\'FALSE\'LOG", true);
                            subCell = new ExpressionCell(parentID, _lastID++, tokenizer.value.ToString(), tokenizer.type, false, sp);
                            exp.Add(subCell);
                        }
                        else
                        {
                            argsCounter++;
                            subCell = new ExpressionCell(parentID, _lastID++, string.Empty, Globals.eTokenType.none, true, sp);
                            exp.Add(subCell);

                            exp = ParseBuild(exp, _lastID - 1, out endCondition, false);
                        }
                        break;
                    case Globals.eTokenType.value_number:
                    case Globals.eTokenType.value_string:
                    case Globals.eTokenType.value_date:
                    case Globals.eTokenType.value_time:
                    case Globals.eTokenType.flow_var:
                    case Globals.eTokenType.global_var:
                    case Globals.eTokenType.context_var:
                    case Globals.eTokenType.bp_var:
                    case Globals.eTokenType.ods_obj:
                    case Globals.eTokenType.uds_obj:
                    case Globals.eTokenType.pss_obj:
                    case Globals.eTokenType.cnv_obj:
                    case Globals.eTokenType.node_obj:
                    case Globals.eTokenType.flow_ref:
                        if (tokenizer.type == Globals.eTokenType.value_string)
                        {
                            this.tokensToColor.Add(new MagicTokenSpan(GetSpanOfSubstring(tokenizer.startpos - 1, tokenizer.startpos - 1 + tokenizer.value.Length), MagicLanguageTokens.String, _buffer.CurrentSnapshot));
                        }
                        // In a function frame a value token starts a later argument: it is counted
                        // and wrapped in a nested cell, and the nested frame reads the same token
                        // again as its first. TRUE and FALSE take the same path above.
                        if (!isFunction)
                        {
                            subCell = new ExpressionCell(parentID, _lastID++, tokenizer.value.ToString(), tokenizer.type, false, sp);
                            exp.Add(subCell);
                            if (IsCellVariable(subCell))
                            {
                                this.tokensToColor.Add(new MagicTokenSpan(GetSpanOfSubstring(tokenizer.startpos - 1, tokenizer.startpos - 1 + tokenizer.value.Length),MagicLanguageTokens.Variable,_buffer.CurrentSnapshot));
                            }                           
                            else if (IsCelliBoltObj(subCell))
                            {
                                this.tokensToColor.Add(new MagicTokenSpan(GetSpanOfSubstring(tokenizer.startpos - 1, tokenizer.startpos - 1 + tokenizer.value.Length),MagicLanguageTokens.iBoltObject,_buffer.CurrentSnapshot));
                            }
                        }
                        else
                        {
                            argsCounter++;
                            subCell = new ExpressionCell(parentID, _lastID++, string.Empty, Globals.eTokenType.none, true, sp);
                            exp.Add(subCell);

                            exp = ParseBuild(exp, _lastID - 1, out endCondition, false);
                        }
                        break;

                    case Globals.eTokenType.operator_plus:
                    case Globals.eTokenType.operator_minus:
                    case Globals.eTokenType.operator_mul:
                    case Globals.eTokenType.operator_div:
                    case Globals.eTokenType.operator_mod:
                    case Globals.eTokenType.operator_Exponent:
                    case Globals.eTokenType.operator_ne:
                    case Globals.eTokenType.operator_gt:
                    case Globals.eTokenType.operator_ge:
                    case Globals.eTokenType.operator_eq:
                    case Globals.eTokenType.operator_le:
                    case Globals.eTokenType.operator_lt:
                    case Globals.eTokenType.operator_and:
                    case Globals.eTokenType.operator_or:
                    case Globals.eTokenType.operator_concat:
                        subCell = new ExpressionCell(parentID, _lastID++, tokenizer.value.ToString(), tokenizer.type, false, sp);
                        exp.Add(subCell);
                        // Among operators only the modulo operator is colored, as a function
                        // token.
                        if (tokenizer.type == Globals.eTokenType.operator_mod)
                        {
                            this.tokensToColor.Add(new MagicTokenSpan(GetSpanOfSubstring(tokenizer.startpos - 1, tokenizer.startpos - 1 + tokenizer.value.Length), MagicLanguageTokens.Function, _buffer.CurrentSnapshot));
                        }
                        break;

                    // Any token type not listed above stops the parse with Error#4.
                    default:
                        endCondition = true;

                        _errorFound = true;
                        this.tokensToColor.Add(new MagicTokenSpan(sp, _buffer.CurrentSnapshot, "Error#4 - illegal token "));
                        return exp;
                }
                if (!endCondition)
                {
                    if (isFunction)
                    {
                        // A fixed-count function frame returns as soon as its last argument has
                        // been built, leaving the closing paren as the current token for the
                        // caller to step past.
                        if (countArguments != 0 && maximumArgs == 0)
                        {
                            if (countArguments == argsCounter)// handle count argument =max argument but also maintaining  arguments seperator to not rise comma error
                            {
                                return exp;
                            }
                        }
                    }
                    else if (tokenizer.type == Globals.eTokenType.comma)// handling fuction argument seperator that out side a fuction braces
                    {
                        endCondition = true;
                        _errorFound = true;
                        int tokenLength1 = tokenizer.value.Length > 0 ? tokenizer.value.Length : 1;
                        sp = new Span(tokenizer.startpos - 1, tokenLength1);
                        this.tokensToColor.Add(new MagicTokenSpan(sp, _buffer.CurrentSnapshot, "Error#5 -illegal Comma token"));
                        return exp;
                    }
					
					// operateOnComma is cleared after one use, so only the single token it was set
					// for is read twice.
					if (!(operateOnComma))// this for handling operate on comma token or not
                    {
                        tokenizer.NextToken();

                    }
                    else
                    {
                        operateOnComma = false;
                    }
                }
            }
            // End of formula reached in a nested frame also ends every caller's loop through
            // endCondition.
            if (tokenizer.type == Globals.eTokenType.end_of_formula)
            {
                endCondition = true;
            }
            return exp;
        }

        /// <summary>
        /// Checks one level and, recursively, every nested level under it, stopping at the first
        /// failure. Open and close parens at the level must balance: more opens is Error#6 at the
        /// last cell, more closes Error#7 at the first. A group holding only ( and ) is Error#8.
        /// For a function level the argument count is commas plus one; e.g. a function with
        /// MinArgNum 2 and MaxArgNum 3 called as f(a,b,c,d) has four arguments and gets Error#9.1.
        /// </summary>
        private bool ParseValidityBrackets(List<ExpressionCell> exp, int parentID)
        {
            int countCloseP = 0;
            bool endOp;
            endOp = true;
            bool nestedFlag = false;
            int countArguments = 0;
            int maximumArgs = 0;
            int argsCounter = 0;
            bool isFunction = false;

            IEnumerable<ExpressionCell> subExp = exp.Where(_QCell => _QCell._parentID == parentID);

            if (subExp.Count() > 0)
            {
                if (subExp.First()._type == Globals.eTokenType.function)
                {
                    isFunction = true;
                    //here we set fixed number of argument lets say n
                    if ((int.Parse((Globals.FunctionDataDic[(subExp.First()._value.ToString()).ToLower()]).MaxArgNum)) == 0)
                    {
                        countArguments = ((Globals.FunctionDataDic[(subExp.First()._value.ToString()).ToLower()]).Parameters).Count;

                    }
                    else //here we set maximum number of argument lets say n
                    {
                        countArguments = (int.Parse((Globals.FunctionDataDic[(subExp.First()._value.ToString()).ToLower()]).MinArgNum));
                        maximumArgs = (int.Parse((Globals.FunctionDataDic[(subExp.First()._value.ToString()).ToLower()]).MaxArgNum));

                    }
                }
                // Cells are checked in list order, and a nested cell is checked completely before
                // the rest of this level.
                foreach (ExpressionCell tmpCell in subExp)
                {
                    if (tmpCell._type == Globals.eTokenType.open_parenthesis)
                    {
                        countCloseP++;
                        nestedFlag = true;
                        continue;
                    }

                    if (tmpCell._isNested)
                    {
                        endOp = ParseValidityBrackets(exp, tmpCell._id);
                        if (!(endOp))
                        {
                            return endOp;
                        }
                    }
                    else
                    {


                        if (tmpCell._type == Globals.eTokenType.close_parenthesis)
                        {
                            countCloseP--;
                        }
                        else if (tmpCell._type == Globals.eTokenType.comma)
                        {
                            // Only commas at this level are counted; commas of nested calls sit at
                            // their own levels.
                            if (isFunction && countArguments > 0)
                            {
                                argsCounter++;
                            }
                        }

                    }
                }

                // Each open paren adds one and each close paren takes one away; any nonzero
                // balance fails.
                endOp = (countCloseP != 0) ? false : true;

                if (!(endOp))
                {
                    if (countCloseP > 0)
                    {
                        this.tokensToColor.Add(new MagicTokenSpan(subExp.Last()._span, _buffer.CurrentSnapshot, "Error#6 - missing Closing parenthesis "));
                    }
                    else
                    {
                        this.tokensToColor.Add(new MagicTokenSpan(subExp.First()._span, _buffer.CurrentSnapshot, "Error#7 -  missing Open parenthesis"));
                    }
                }
                else if (!(isFunction))
                {
                    // A non-function level with exactly two cells, one of them an open paren, is
                    // an empty group such as ().
                    if (subExp.Count() == 2 && nestedFlag != false)
                    {
                        this.tokensToColor.Add(new MagicTokenSpan(subExp.First()._span, _buffer.CurrentSnapshot, "Error#8 - illegal expression ()"));
                        endOp = false;
                    }
                }
                else if (isFunction && countArguments > 0)
                {
                    if (maximumArgs == 0)
                    {
                        // Fixed count: commas plus one must equal the number of described
                        // parameters, so three parameters need exactly two commas.
                        if ((countArguments != (argsCounter + 1)))
                        {
                            this.tokensToColor.Add(new MagicTokenSpan(subExp.Last()._span, _buffer.CurrentSnapshot, "Error#9 - illegal number of arguments"));
                            endOp = false;
                        }

                    }
                    else if (maximumArgs != 0)
                    {
                        // Range: with MinArgNum 2 and MaxArgNum 3, one comma or two pass.
                        if (countArguments > (argsCounter + 1) || (maximumArgs) < (argsCounter + 1))
                        {
                            this.tokensToColor.Add(new MagicTokenSpan(subExp.Last()._span, _buffer.CurrentSnapshot, "Error#9.1 - illegal number of arguments"));
                            endOp = false;
                        }
                    }
                }
                return endOp;

            }
            return true;
        }
        /// <summary>
        /// Infers the type letter of one level and reports false when an argument type doesn't
        /// match. IF, CASE and ODSGET have their own rules. For another function, cells are
        /// collected until the delimiter expected for that argument, then the argument's inferred
        /// type is compared with its parameter's declared type, O read as A on both sides. The
        /// declared return type, O again read as A, is the result. A level that isn't a call is
        /// typed as one operand expression.
        /// </summary>
        private bool ParseValidityLevelType(List<ExpressionCell> exp, int parentID, out string returnType)
        {
            int countArguments = 0;
            int maximumArgs = 0;
            string FuncReturnType = string.Empty;
            List<ParameterDescreption> FuncParams = null;
            bool isFunction = false;
            IEnumerable<ExpressionCell> subExp = exp.Where(_QCell => _QCell._parentID == parentID);

            if (subExp.Count() > 0)
            {
                if (subExp.First()._type == Globals.eTokenType.function)
                {
                    // Names are compared lowercased, as in the dictionary lookups.
                    if (subExp.First()._value.ToLower() == "if")
                    {
                        returnType = ParseIFFunction(exp, parentID);
                        return true;
                    }
                    else if (subExp.First()._value.ToLower() == "case")
                    {
                        returnType = ParseCASEFunction(exp, parentID);
                        return true;
                    }
                    else if (subExp.First()._value.ToLower() == "odsget")
                    {
                        returnType = ParseODSGETFunction(exp, parentID, Globals.FunctionDataDic["odsget"]);
                        return true;
                    }

                    isFunction = true;
                    maximumArgs = (int.Parse((Globals.FunctionDataDic[(subExp.First()._value.ToString()).ToLower()]).MaxArgNum));
                    //here we set fixed number of argument lets say n
                    if (maximumArgs == 0)
                    {
                        countArguments = ((Globals.FunctionDataDic[(subExp.First()._value.ToString()).ToLower()]).Parameters).Count;

                    }
                    else //here we set maximum number of argument lets say n
                    {
                        countArguments = (int.Parse((Globals.FunctionDataDic[(subExp.First()._value.ToString()).ToLower()]).MinArgNum));
                    }
                    FuncReturnType = (Globals.FunctionDataDic[(subExp.First()._value.ToString()).ToLower()]).ReturnType;
                    if (FuncReturnType == "O")
                        FuncReturnType = "A";

                    FuncParams = (Globals.FunctionDataDic[(subExp.First()._value.ToString()).ToLower()]).Parameters;

                }

                // A function with a fixed count of zero, or with MinArgNum 0, gets no argument
                // checks; its declared type is the result.
                if (isFunction && (countArguments == 0))
                {
                    returnType = FuncReturnType;
                    return true;
                }

                int argsCounter = 0;
                if (isFunction)
                {
                    List<ExpressionCell> ArgumentSubList = new List<ExpressionCell>();
                    #region fucntion Part Variables
                    // BeginToken, and for optional arguments also EndToken, is the delimiter that
                    // closes the argument being collected; eqOpExpected keeps the choice from
                    // being made again until that argument closes.
                    bool beginFunc = false;
                    Globals.eTokenType BeginToken = Globals.eTokenType.illegal_Token;
                    Globals.eTokenType EndToken = Globals.eTokenType.illegal_Token;
                    bool eqOpExpected = false;
                    string ExpRetsValue = string.Empty;
                    string DetectedRetType = string.Empty;
                    #endregion
                    for (int i = 0; i < subExp.Count(); i++)
                    {
                        ExpressionCell eachCell = subExp.ElementAt(i);

                        // The function cell comes before the open paren, so it is never collected
                        // into an argument.
                        if (eachCell._type == Globals.eTokenType.open_parenthesis)
                        {
                            beginFunc = true;
                            continue;
                        }
                        else
                        {
                            #region fucntion Part
                            if (ArgumentSubList.Count() == 0)
                            {
                                // A close paren met while no argument is being collected becomes
                                // the delimiter, so it closes an empty argument, which is then
                                // checked against the next parameter.
                                if (eachCell._type == Globals.eTokenType.close_parenthesis || eachCell._type == Globals.eTokenType.open_parenthesis)
                                {
                                    BeginToken = eachCell._type;
                                }

                            }
                            if (beginFunc)
                            {
                                if (eachCell._type == BeginToken || eachCell._type == EndToken)
                                {
                                    // An argument that failed its own checks has the empty type,
                                    // so it shows up as a mismatch unless the parameter type is
                                    // also empty.
                                    DetectedRetType = ParseValidityOperandsType(exp, ArgumentSubList);
                                    ExpRetsValue = (FuncParams[argsCounter]).Type;
                                    if (ExpRetsValue == "O")
                                        ExpRetsValue = "A";
                                    if (ExpRetsValue != DetectedRetType)
                                    {
                                        // Error#10 points at the argument's first cell; an empty
                                        // argument is reported at the delimiter itself as
                                        // Error#10.1.
                                        if (ArgumentSubList.Count > 0)
                                        {
                                            this.tokensToColor.Add(new MagicTokenSpan(ArgumentSubList.First()._span, _buffer.CurrentSnapshot, "Error#10 - Invalid argument ,mismatch returned type"));

                                        }
                                        else
                                        {
                                            this.tokensToColor.Add(new MagicTokenSpan(eachCell._span, _buffer.CurrentSnapshot, "Error#10.1"));

                                        }

                                        returnType = string.Empty;
                                        return false;
                                    }

                                    //after validation of argument increment the counter of variable arguments 

                                    eqOpExpected = false;
                                    // In a variable-count function the parameter index stops at
                                    // MinArgNum - 1, so every argument past the required ones is
                                    // checked against the last required parameter's type. Example:
                                    // with MinArgNum 2 and MaxArgNum 4, arguments 1 to 4 use
                                    // parameters 0, 1, 1, 1.
                                    if (maximumArgs == 0 || ((argsCounter + 1) < countArguments))
                                    {
                                        argsCounter = argsCounter + 1;
                                    }
                                    ArgumentSubList.Clear();

                                    continue;
                                }

                            }
                            if (beginFunc)
                            {
                                ArgumentSubList.Add(eachCell);

                                #region finishing function part
                                // The delimiter is chosen when an argument's first cell arrives:
                                // the last required argument ends at the close paren, or also at a
                                // comma when more optional ones may follow; earlier arguments end
                                // at a comma; when countArguments is 1 the first argument ends at
                                // the close paren.
                                if (argsCounter > 0)
                                {
                                    if ((argsCounter + 1) == countArguments)
                                    {
                                        if (!eqOpExpected)
                                        {
                                            eqOpExpected = true;
                                            BeginToken = Globals.eTokenType.close_parenthesis;
                                            if (maximumArgs != 0)
                                            {
                                                EndToken = Globals.eTokenType.comma;
                                            }
                                        }
                                    }
                                    else if (!eqOpExpected)
                                    {
                                        eqOpExpected = true;
                                        BeginToken = Globals.eTokenType.comma;
                                    }
                                }
                                else if (countArguments == 1)
                                {
                                    if (!eqOpExpected)
                                    {
                                        eqOpExpected = true;
                                        BeginToken = Globals.eTokenType.close_parenthesis;
                                    }
                                }
                                else if (!eqOpExpected)
                                {
                                    eqOpExpected = true;
                                    BeginToken = Globals.eTokenType.comma;
                                }
                                #endregion
                            }
                        #endregion

                        }

                    }
                }
                else
                {
                    // A level that isn't a call, such as the top level, an argument or a group, is
                    // typed over all its cells.
                    FuncReturnType = ParseValidityOperandsType(exp, subExp.ToList<ExpressionCell>());
                }

                returnType = FuncReturnType;
                return true;
            }

            // An empty level yields the empty type but counts as valid.
            returnType = string.Empty;
            return true;


        }

        //local function have expFull to pass full hierarchical expression, expSub is the part expression we are dealing with
        private bool ParseValidityBoolean(List<ExpressionCell> expFull, List<ExpressionCell> expSub)
        {
            // Splits the operand list at AND and OR cells, skipping parens, and checks each piece
            // through BooleanCheckPorcess, stopping at the first failing piece. The piece after
            // the last AND or OR is checked last; if it is empty, the error is placed on that
            // trailing operator. Example: a > 1 AND b is checked as a > 1, then b, which must
            // itself type as L.
            List<ExpressionCell> operandStack = new List<ExpressionCell>();

            bool retValue = false;
            Span LogicSp = new Span();

            IEnumerable<ExpressionCell> subExp2 = expSub.Where(_QCell => _QCell._type == Globals.eTokenType.operator_and || _QCell._type == Globals.eTokenType.operator_or);


            if (subExp2.Count() > 0)
            {
                foreach (ExpressionCell tmpCell in expSub)
                {

                    if (tmpCell._type != Globals.eTokenType.open_parenthesis && tmpCell._type != Globals.eTokenType.close_parenthesis)
                    {
                        if (tmpCell._type != Globals.eTokenType.operator_or && tmpCell._type != Globals.eTokenType.operator_and)
                        {
                            operandStack.Add(tmpCell);
                        }
                        else
                        {
                            retValue = !BooleanCheckPorcess(expFull, operandStack, tmpCell._span);
                            if (retValue)
                            {
                                return false;
                            }
                            operandStack.Clear();
                        }
                    }

                }


            }
            else
            {
                // Without AND or OR the whole list is one piece, reported at its first cell; the
                // list isn't empty here because ParseValidityOperandsType returns early on an
                // empty list.
                operandStack = expSub;
                LogicSp = operandStack.First()._span;
            }

            if (subExp2.Count() > 0 && operandStack.Count() == 0)
            {

                LogicSp = subExp2.Last()._span;
            }


            retValue = !BooleanCheckPorcess(expFull, operandStack, LogicSp);


            if (retValue)
            {
                return false;
            }


            return true;

        }


        /// <summary>
        /// Infers the type letter of a run of cells at one level, or returns empty after reporting
        /// an error. A run holding any comparison, AND, OR, TRUE or FALSE is typed L and checked by
        /// ParseValidityBoolean. Other runs are read as alternating operands and operators: every
        /// operand must share one type, and the run must not start with an operator other than
        /// minus, hold two operators or two operands in a row, or end with an operator. Example: 1
        /// + 2 gives N.
        /// </summary>
        private string ParseValidityOperandsType(List<ExpressionCell> expFull, List<ExpressionCell> expSub)
        {

            if ((expSub.Count()) == 0)
            {
                return string.Empty;
            }

            // Without the extended checks EvaluateExpType returns only L or empty, so this call
            // only decides whether the run is boolean.
            string RetSubType = EvaluateExpType(expSub, false);
            string SubCellType = string.Empty;
            string prevCurCellType = null;
            bool retValue = false;
            int opCounter = 0;
            int ExpCounter = 0;
            ExpectedCell LastTokenInStack = ExpectedCell.None;
            string Literal = string.Empty;
            // boolean case  
            if (RetSubType == "L")
            {
                // A lone TRUE or FALSE is L without the boolean checks.
                if ((expSub.Count()) == 1)
                {
                    if ((expSub.First()._type == Globals.eTokenType.value_true) || (expSub.First()._type == Globals.eTokenType.value_false))
                        return "L";

                }

                retValue = !(ParseValidityBoolean(expFull, expSub));
                if (retValue)
                    return string.Empty;
                return "L";

            }
            else
            {
                foreach (ExpressionCell tmpCell in expSub)
                {
                    ExpCounter++;
                    if (tmpCell._type == Globals.eTokenType.open_parenthesis || tmpCell._type == Globals.eTokenType.close_parenthesis)
                    {
                        ExpCounter--;
                        continue;
                    }
                    // prevCurCellType lags one cell behind: from the second non-paren cell on it
                    // takes the type computed for the previous cell, before SubCellType is
                    // recomputed.
                    if (prevCurCellType != null)
                    {
                        prevCurCellType = SubCellType;
                    }

                    if (tmpCell._isNested)
                    {
                        // A nested cell is typed through its own level, so a call or group counts
                        // as one operand of its result type; a failure inside leaves SubCellType
                        // empty, which then differs from the other operands.
                        retValue = !(ParseValidityLevelType(expFull, tmpCell._id, out SubCellType));
                    }
                    else// if the cell is value ,variable or iBOlt Object 
                    {
                        // A plain cell is typed from the whole run, not from itself. Example: in 1
                        // + 'a' every plain cell is typed A, so the number is read as an operator
                        // and Error#12 is reported at it.
                        SubCellType = EvaluateExpType(expSub, true);
                    }
                    // Dates and times are walked as numbers, so arithmetic mixing them with
                    // numbers passes; the first D or T seen is restored as the result at the end.
                    // Example: a date minus 5 is walked as N and returns D.
                    if (SubCellType == "D" || SubCellType == "T")
                    {
                        if (Literal == string.Empty)
                        {
                            Literal = SubCellType;
                        }
                        SubCellType = "N";
                    }
                    if (prevCurCellType == null)
                    {
                        prevCurCellType = SubCellType;
                    }
                    if (prevCurCellType != SubCellType)
                    {
                        this.tokensToColor.Add(new MagicTokenSpan(tmpCell._span, _buffer.CurrentSnapshot, "Error#11 - Left operand and Right operand"));
                        return string.Empty;
                    }
                    // EvaluateExpCell returns 0 for a cell that isn't an operand of the current
                    // type, which here means it is read as an operator. LastTokenInStack holds
                    // ExpectedCell.Value after such a cell and ExpectedCell.Operator after an
                    // operand, so two operators in a row are caught here and two operands by
                    // opCounter.
                    int correctCell = EvaluateExpCell(tmpCell, SubCellType);
                    if (correctCell == 0)
                    {
                        // Only a leading minus may act as a unary operator, as in -5; a leading +
                        // or * is Error#12.
                        if (ExpCounter == 1 && (tmpCell._type != Globals.eTokenType.operator_minus))
                        {
                            this.tokensToColor.Add(new MagicTokenSpan(tmpCell._span, _buffer.CurrentSnapshot, "Error#12 - Invalid unari operator"));
                            return string.Empty;
                        }

                        if (LastTokenInStack == ExpectedCell.Value)
                        {
                            this.tokensToColor.Add(new MagicTokenSpan(tmpCell._span, _buffer.CurrentSnapshot, "Error#12.1 - illegal expression, too many operators"));
                            return string.Empty;
                        }

                        LastTokenInStack = ExpectedCell.Value;
                        opCounter = 0;
                    }
                    else
                    {
                        opCounter++;
                        LastTokenInStack = ExpectedCell.Operator;


                        if (opCounter > 1)
                        {
                            this.tokensToColor.Add(new MagicTokenSpan(tmpCell._span, _buffer.CurrentSnapshot, "Error#12.2 - illegal expression"));
                            return string.Empty;
                        }
                    }
                }

                // opCounter is 0 only if the last cell was read as an operator, as in 1 +, or no
                // operand was seen.
                if (opCounter == 0)
                {
                    this.tokensToColor.Add(new MagicTokenSpan(expSub.First()._span, _buffer.CurrentSnapshot, "Error#13 - Invalid expression - "));
                    return string.Empty;
                }
                if (Literal == "D" || Literal == "T")
                {
                    SubCellType = Literal;
                }

                return SubCellType;
            }
        }


        // Evaluate first cell type then manipulate the cell type
        private string EvaluateExpType(List<ExpressionCell> expSub, bool checkExtended)
        {

            // L wins whenever any comparison, AND, OR, TRUE or FALSE cell is present, with or
            // without checkExtended; without it nothing else is detected. With it, the first match
            // in this order decides: any date gives D, any time T, any string or concatenation A,
            // a lone variable or object the type its lookup reports, any arithmetic operator or
            // number N, otherwise empty. Example: a date, +, a number gives D.
            IEnumerable<ExpressionCell> expBool = expSub.Where(_QCell => _QCell._type == Globals.eTokenType.operator_ne || _QCell._type == Globals.eTokenType.operator_eq || _QCell._type == Globals.eTokenType.operator_ge || _QCell._type == Globals.eTokenType.operator_gt || _QCell._type == Globals.eTokenType.operator_le || _QCell._type == Globals.eTokenType.operator_lt || _QCell._type == Globals.eTokenType.operator_and || _QCell._type == Globals.eTokenType.operator_or || _QCell._type == Globals.eTokenType.value_true || _QCell._type == Globals.eTokenType.value_false);
            //==,<>,<,>,<=,=>,||,&&
            if (expBool.Count() > 0)
            {
                return "L";
            }

            if (checkExtended)
            {

                IEnumerable<ExpressionCell> expDate = expSub.Where(_QCell => _QCell._type == Globals.eTokenType.value_date);
                if (expDate.Count() > 0)
                {
                    return "D";
                }
                // Detect the existence of Time operand 
                IEnumerable<ExpressionCell> expTime = expSub.Where(_QCell => _QCell._type == Globals.eTokenType.value_time);
                if (expTime.Count() > 0)
                {
                    return "T";
                }

                // Detect the existence of Alphanumric operator or Alphanumric value
                if (expSub.Any(_QCell => _QCell._type == Globals.eTokenType.value_string || _QCell._type == Globals.eTokenType.operator_concat))
                {
                    return "A";
                }


                // Evaluate variable cell or iBoltobject
                if ((expSub.Count() == 1))
                {
                    if ((IsCellVariable(expSub.ElementAt(0))) || (IsCelliBoltObj(expSub.ElementAt(0))))
                    {
                        return iBoltObjDetails(expSub.ElementAt(0)._value, expSub.ElementAt(0)._type, Globals.retrievedDataIndex.ReturnType);
                    }
                }
                // Detect the existence of Numeric operator or Numeric value
                IEnumerable<ExpressionCell> expNum = expSub.Where(_QCell => _QCell._type == Globals.eTokenType.operator_plus || _QCell._type == Globals.eTokenType.operator_minus || _QCell._type == Globals.eTokenType.operator_mul || _QCell._type == Globals.eTokenType.operator_div || _QCell._type == Globals.eTokenType.operator_mod || _QCell._type == Globals.eTokenType.operator_Exponent || _QCell._type == Globals.eTokenType.value_number);
                if (expNum.Count() > 0)
                {
                    return "N";
                }
            }// end if (checkExtended)
            return string.Empty;
        }

        /// <summary>
        /// Variables of the four scopes; EvaluateExpCell accepts them as operands of any type.
        /// </summary>
        private bool IsCellVariable(ExpressionCell cell)
        {
            if (cell._type == Globals.eTokenType.bp_var || cell._type == Globals.eTokenType.flow_var || cell._type == Globals.eTokenType.context_var || cell._type == Globals.eTokenType.global_var)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Repository objects plus flow and node references; they are colored as objects, typed by
        /// lookup and, like variables, accepted as operands of any type.
        /// </summary>
        private bool IsCelliBoltObj(ExpressionCell cell)
        {
            if (cell._type == Globals.eTokenType.ods_obj || cell._type == Globals.eTokenType.uds_obj || cell._type == Globals.eTokenType.pss_obj || cell._type == Globals.eTokenType.cnv_obj || cell._type == Globals.eTokenType.flow_ref || cell._type == Globals.eTokenType.node_obj)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Asks the OnRequestObjData handler about a variable or object by name, passing 0 as the
        /// second argument and false as the last. Flow and node references are identified by
        /// converter type with repository None; other cells by repository type with converter None.
        /// A null result gives the empty string.
        /// </summary>
        private string iBoltObjDetails(string objName, Globals.eTokenType cellType, Globals.retrievedDataIndex retrieveDataIndex)
        {
            var repositoryType = Globals.Repository.None;
            var expConvType = Globals.ExpConverterType.None;

            switch (cellType)
            {

                case Globals.eTokenType.flow_ref:
                    expConvType = Globals.ExpConverterType.FlowReference;
                    break;
                case Globals.eTokenType.node_obj:
                    expConvType = Globals.ExpConverterType.NodeReference;
                    break;
                default:
                    repositoryType = GetRepositoryType(cellType);
                    break;
            }
            var methodResult = this.PullObjData(objName, 0, (int)repositoryType, (int)expConvType, false);
            if (methodResult != null)
            {
                // The result array is indexed by the integer value of retrieveDataIndex;
                // EvaluateExpType asks for the ReturnType entry.
                return (string)methodResult[(int)retrieveDataIndex];

            }
            return string.Empty;
        }

        /// <summary>
        /// Returns 1 when the cell can stand as an operand of type returnType and 0 otherwise,
        /// which the caller reads as an operator. Variables, objects and nested cells are operands
        /// for every type, their own types being checked elsewhere. N accepts numbers, dates and
        /// times, A strings, D dates, T times; any other letter, including empty, accepts every
        /// cell.
        /// </summary>
        int EvaluateExpCell(ExpressionCell cell, string returnType)
        {
            if ((IsCellVariable(cell)) || (IsCelliBoltObj(cell)))
            {
                return 1;
            }
            if (cell._isNested)
            {
                return 1;
            }
            switch (returnType)
            {
                case "N":
                    if (cell._type != Globals.eTokenType.value_number && cell._type != Globals.eTokenType.value_date && cell._type != Globals.eTokenType.value_time)
                    {
                        return 0;
                    }

                    break;
                case "A":
                    if (cell._type != Globals.eTokenType.value_string)
                    {
                        return 0;
                    }
                    break;
                case "D":
                    if (cell._type != Globals.eTokenType.value_date)
                    {
                        return 0;
                    }
                    break;
                case "T":
                    if (cell._type != Globals.eTokenType.value_time)
                    {
                        return 0;
                    }
                    break;

                default:
                    break;
            }
            return 1;

        }

        /// <summary>
        /// Returns the type of the first comparison operator in list order, or none; AND and OR
        /// aren't comparisons here. BooleanCheckPorcess splits at every cell of that one type.
        /// </summary>
        Globals.eTokenType EvaluateBooleanOper(List<ExpressionCell> expSub)
        {
            IEnumerable<ExpressionCell> expBool = expSub.Where(_QCell => _QCell._type == Globals.eTokenType.operator_ne || _QCell._type == Globals.eTokenType.operator_eq || _QCell._type == Globals.eTokenType.operator_ge || _QCell._type == Globals.eTokenType.operator_gt || _QCell._type == Globals.eTokenType.operator_le || _QCell._type == Globals.eTokenType.operator_lt);
            if (expBool.Count() > 0)
            {
                return expBool.First()._type;
            }
            else
            {
                return Globals.eTokenType.none;
            }
        }

        #region controller part
        /// <summary>
        /// Builds a copy of the full list without the cells at parentID that are not in expSub, so
        /// ParseValidityLevelType on parentID sees only that side. Deeper levels are kept because their
        /// parent IDs differ.
        /// </summary>
        private List<ExpressionCell> ManipulateExpList(List<ExpressionCell> expFull, List<ExpressionCell> expSub, int parentID)
        {
            // Copying first leaves expFull unchanged, so each side of a comparison is cut from the
            // full list.
            ExpressionCell[] expManArray = new ExpressionCell[expFull.Count()];
            expFull.CopyTo(expManArray);


            List<ExpressionCell> expManList = expManArray.ToList();


            var SubList = ExceptionList(expManList, expSub, parentID);


            if ((SubList).Count() > 0)
            {
                for (int i = 0, length = (SubList).Count(); i < length; i++)
                {
                    expManList.Remove(SubList.ElementAt(i));
                }
            }

            return expManList;
        }

        //For Controll the Boolean Comparison Process
        private bool BooleanCheckPorcess(List<ExpressionCell> expFull, List<ExpressionCell> expSubList, Span sp)
        {
            // Checks one piece between AND and OR cells. With a comparison operator present, the
            // piece is cut at each cell of that operator's type, and each side is typed by
            // ParseValidityLevelType on a copy of the list reduced to that side. sideL ends up
            // holding the part just before the last operator, which must type the same as the part
            // after it. Without a comparison the piece must type as L. Example: a = 'x' compares
            // the types of a and 'x'.
            Globals.eTokenType Op = Globals.eTokenType.none;
            List<ExpressionCell> subList = new List<ExpressionCell>();
            List<ExpressionCell> expManList = new List<ExpressionCell>();
            string sideL = string.Empty;
            string sideR = string.Empty;

            if ((expSubList.Count()) == 0)
            {
                this.tokensToColor.Add(new MagicTokenSpan(sp, _buffer.CurrentSnapshot, "Error#14 - Invalid boolean expression"));
                return false;
            }

            // All cells of a piece share one level, so the first cell's parent ID names the level
            // to re-type.
            int parentID = expSubList.First()._parentID;

            Op = EvaluateBooleanOper(expSubList);



            if (Op != Globals.eTokenType.none)
            {


                // Every cell that isn't of type Op goes into the current side, so a side may still
                // hold other comparison operators.
                foreach (ExpressionCell tmpCell in expSubList)
                {

                    //Start Evaluate Left Side Expression
                    if (tmpCell._type != Op)
                    {
                        subList.Add(tmpCell);
                    }
                    else
                    {
                        if (subList.Count() == 0)
                        {
                            this.tokensToColor.Add(new MagicTokenSpan(sp, _buffer.CurrentSnapshot, "Error#14.1 - Invalid boolean expression"));
                            return false;
                        }
                        expManList = ManipulateExpList(expFull, subList, parentID);
                        // The returned validity isn't used; only the inferred type matters, and a
                        // failure inside the side leaves it empty.
                        ParseValidityLevelType(expManList, parentID, out sideL);
                        subList.Clear();
                    }
                }// foreach (ExpressionCell tmpCell in expSubList)


                if (subList.Count() == 0)
                {
                    this.tokensToColor.Add(new MagicTokenSpan(sp, _buffer.CurrentSnapshot, "Error#14.2 - Invalid boolean expression"));
                    return false;
                }
                expManList = ManipulateExpList(expFull, subList, parentID);
                ParseValidityLevelType(expManList, parentID, out sideR);

                if (sideL != sideR)
                {
                    this.tokensToColor.Add(new MagicTokenSpan(sp, _buffer.CurrentSnapshot, "Error#14.3 - mismatch between expression operands"));
                    return false;
                }
            }//  if (Op != Globals.eTokenType.none)
            else
            {

                subList = expSubList;
                expManList = ManipulateExpList(expFull, subList, parentID);
                ParseValidityLevelType(expManList, parentID, out sideL);
                // Example: in x > 1 AND 5 the piece 5 types as N, so it is Error#14.4.
                if (sideL != "L")
                {
                    this.tokensToColor.Add(new MagicTokenSpan(sp, _buffer.CurrentSnapshot, "Error#14.4 - Invalid boolean expression"));

                    return false;
                }

            }

            return true;
        }


        private List<ExpressionCell> ExceptionList(List<ExpressionCell> expFull, List<ExpressionCell> expSub, int parentID)
        {
            var FilterListitem = expFull.Where(_QCell => _QCell._parentID == parentID && (!expSub.Contains(_QCell)));
            return FilterListitem.ToList<ExpressionCell>();
        }

        #endregion


        #region Help Functions
        /// <summary>
        /// Types an IF call from its three arguments, collected the same way as in
        /// ParseValidityLevelType: the first must be L, the third must match the second, and the
        /// second's type is the result. Example: IF(x&gt;1,'a',5) types the second as A and reports
        /// Error#20 at the 5.
        /// </summary>
        private string ParseIFFunction(List<ExpressionCell> expFull, int parentID)
        {

            int countArguments = 3;
            int argsCounter = 0;
            string ExpRetsValue = string.Empty;
            List<ExpressionCell> ArgumentSubList = new List<ExpressionCell>();
            bool beginFunc = false;
            Globals.eTokenType BeginToken = Globals.eTokenType.illegal_Token;
            bool eqOpExpected = false;
            string ExpRetType = "L";
            string DetectedRetType = string.Empty;



            IEnumerable<ExpressionCell> subExp = expFull.Where(_QCell => _QCell._parentID == parentID);


            foreach (ExpressionCell tmpCell in subExp)
            {
                if (tmpCell._type == Globals.eTokenType.open_parenthesis)
                {
                    beginFunc = true;
                    continue;
                }
                else
                {

                    if (ArgumentSubList.Count() == 0)
                    {
                        if (tmpCell._type == Globals.eTokenType.close_parenthesis || tmpCell._type == Globals.eTokenType.open_parenthesis)
                        {
                            BeginToken = tmpCell._type;
                        }


                    }
                    if ((beginFunc) && (tmpCell._type == BeginToken))
                    {
                        DetectedRetType = ParseValidityOperandsType(expFull, ArgumentSubList);
                        // The second argument (argsCounter 1) sets the type the third must match;
                        // the first is compared with the starting value L.
                        if (argsCounter == 1)
                        {
                            ExpRetType = DetectedRetType;
                            ExpRetsValue = DetectedRetType;
                        }
                        else if (ExpRetType != DetectedRetType)
                        {
                            if (ArgumentSubList.Count() > 0)
                            {
                                this.tokensToColor.Add(new MagicTokenSpan(ArgumentSubList.First()._span, _buffer.CurrentSnapshot, "Error#20"));
                            }
                            else
                            {
                                this.tokensToColor.Add(new MagicTokenSpan(tmpCell._span, _buffer.CurrentSnapshot, "Error#20.1"));
                            }
                            return string.Empty;
                        }

                        eqOpExpected = false;

                        argsCounter++;
                        ArgumentSubList.Clear();
                    }
                    else if (beginFunc)
                    {
                        ArgumentSubList.Add(tmpCell);

                        if (argsCounter > 0)
                        {
                            if ((argsCounter + 1) == countArguments)
                            {
                                if (!eqOpExpected)
                                {
                                    eqOpExpected = true;
                                    BeginToken = Globals.eTokenType.close_parenthesis;

                                }
                            }
                            else if (!eqOpExpected)
                            {
                                eqOpExpected = true;
                                BeginToken = Globals.eTokenType.comma;

                            }
                        }
                        else if (!eqOpExpected)
                        {
                            eqOpExpected = true;
                            BeginToken = Globals.eTokenType.comma;

                        }

                    }
                }
            }
            return ExpRetsValue;
        }


        /// <summary>
        /// Types a CASE call: a selector, then match and result pairs, then a final default, so the
        /// argument count must be even; an odd count is Error#22 at the close paren. Each match
        /// value must share the selector's type (Error#21); each later result and the default must
        /// share the first result's type (Error#23), and that type is returned. Example:
        /// CASE(n,1,'a','z') with n numeric returns A, while CASE(1,'x','a','z') fails at 'x'.
        /// </summary>
        private string ParseCASEFunction(List<ExpressionCell> expFull, int parentID)
        {

            int countArguments = 4;
            int paramIndex = 0;
            // VIndex is never changed, so from the fourth argument on either a comma or the close
            // paren ends an argument.
            int VIndex = 10;
            int argsCounter = 0;
            string thirdArgRetType = string.Empty;
            List<ExpressionCell> ArgumentSubList = new List<ExpressionCell>();
            bool beginFunc = false;
            Globals.eTokenType BeginToken = Globals.eTokenType.illegal_Token;
            Globals.eTokenType EndToken = Globals.eTokenType.illegal_Token;

            bool eqOpExpected = false;

            string firstRetType = string.Empty;
            string SubSeqRetType = string.Empty;
            string evenListReretType = string.Empty;
            bool canlastArg = false;


            IEnumerable<ExpressionCell> subExp = expFull.Where(_QCell => _QCell._parentID == parentID);


            foreach (ExpressionCell tmpCell in subExp)
            {
                if (tmpCell._type == Globals.eTokenType.open_parenthesis)
                {
                    beginFunc = true;
                    continue;
                }
                else
                {

                    if (ArgumentSubList.Count() == 0)
                    {
                        if (tmpCell._type == Globals.eTokenType.close_parenthesis || tmpCell._type == Globals.eTokenType.open_parenthesis)
                        {
                            BeginToken = tmpCell._type;
                        }


                    }
                    if (tmpCell._type == Globals.eTokenType.close_parenthesis)
                    {
                        // At the close paren argsCounter counts the arguments before the last one,
                        // so argsCounter + 1 is the total, which must be even; canlastArg then
                        // marks the argument being closed as the default.
                        if (((argsCounter + 1) % 2) != 0)
                        {
                            this.tokensToColor.Add(new MagicTokenSpan(tmpCell._span, _buffer.CurrentSnapshot, "Error#22"));


                            return string.Empty;
                        }
                        else
                        {
                            canlastArg = true;
                        }

                    }
                    // An argument's type is compared when it closes: argsCounter 0 sets the
                    // selector type and 2 the result type; odd positions other than the last are
                    // match values, and even positions from 4 on plus the last argument are
                    // results.
                    if ((beginFunc) && ((tmpCell._type == BeginToken) || (tmpCell._type == EndToken)))
                    {
                        evenListReretType = ParseValidityOperandsType(expFull, ArgumentSubList);
                        if (argsCounter == 0)
                        {
                            firstRetType = evenListReretType;
                        }
                        else if (argsCounter == 2)
                        {
                            SubSeqRetType = evenListReretType;
                            thirdArgRetType = evenListReretType;
                        }
                        else
                        {
                            if ((!canlastArg) && ((argsCounter % 2) != 0) && (firstRetType != evenListReretType))
                            {
                                if (ArgumentSubList.Count > 0)
                                {
                                    this.tokensToColor.Add(new MagicTokenSpan(ArgumentSubList.First()._span, _buffer.CurrentSnapshot, "Error#21"));


                                }
                                else
                                {
                                    this.tokensToColor.Add(new MagicTokenSpan(tmpCell._span, _buffer.CurrentSnapshot, "Error#21.1"));

                                }

                                return string.Empty;

                            }
                            else if (((canlastArg) || ((argsCounter % 2) == 0)) && (SubSeqRetType != evenListReretType))
                            {
                                if (ArgumentSubList.Count > 0)
                                {

                                    this.tokensToColor.Add(new MagicTokenSpan(ArgumentSubList.First()._span, _buffer.CurrentSnapshot, "Error#23"));

                                }
                                else
                                {

                                    this.tokensToColor.Add(new MagicTokenSpan(tmpCell._span, _buffer.CurrentSnapshot, "Error#23.1"));
                                }

                                return string.Empty;
                            }


                        }// else if (argsCounter==2)

                        eqOpExpected = false;
                        // paramIndex stops at 3 while argsCounter keeps counting, so the delimiter
                        // choice stays fixed after the fourth argument.
                        if ((paramIndex + 1) < countArguments)
                        {
                            paramIndex = paramIndex + 1;
                        }

                        argsCounter = argsCounter + 1;
                        ArgumentSubList.Clear();
                    }
                    else if (beginFunc)
                    {
                        ArgumentSubList.Add(tmpCell);

                        if (paramIndex > 0)
                        {
                            if ((paramIndex + 1) == countArguments)
                            {
                                if (!eqOpExpected)
                                {
                                    eqOpExpected = true;
                                    BeginToken = Globals.eTokenType.close_parenthesis;
                                    if (VIndex != 0)
                                    {
                                        EndToken = Globals.eTokenType.comma;
                                    }
                                }
                            }
                            else if (!eqOpExpected)
                            {
                                eqOpExpected = true;
                                BeginToken = Globals.eTokenType.comma;

                            }
                        }
                        else if (!eqOpExpected)
                        {
                            eqOpExpected = true;
                            BeginToken = Globals.eTokenType.comma;
                        }
                    }
                }
            }
            return thirdArgRetType;
        }

        /// <summary>
        /// Types an ODSGET call with four arguments, each compared exactly with its described
        /// parameter type; O isn't read as A here. The result is not a type letter but the text of
        /// the third argument: the values of the cells under its nested cell joined with spaces,
        /// single quotes turned into spaces and the ends trimmed. Example: a third argument
        /// 'Orders' yields Orders.
        /// </summary>
        private string ParseODSGETFunction(List<ExpressionCell> expFull, int parentID, FunctionDescription funcDesc)
        {

            int countArguments = 4;
            int argsCounter = 0;
            string className = string.Empty;
            List<ExpressionCell> ArgumentSubList = new List<ExpressionCell>();
            bool beginFunc = false;
            Globals.eTokenType BeginToken = Globals.eTokenType.illegal_Token;
            bool eqOpExpected = false;

            string tmpFirstArgValue = string.Empty;
            string currRetType = string.Empty;


            IEnumerable<ExpressionCell> subExp = expFull.Where(_QCell => _QCell._parentID == parentID);
            foreach (ExpressionCell tmpCell in subExp)
            {
                if (tmpCell._type == Globals.eTokenType.open_parenthesis)
                {
                    beginFunc = true;
                    continue;
                }
                else
                {

                    if (ArgumentSubList.Count() == 0)
                    {
                        if (tmpCell._type == Globals.eTokenType.close_parenthesis || tmpCell._type == Globals.eTokenType.open_parenthesis)
                        {
                            BeginToken = tmpCell._type;
                        }


                    }
                    if ((beginFunc) && (tmpCell._type == BeginToken))
                    {



                        // Reads the children of the argument's first cell, which ParseBuild makes
                        // the argument's nested cell.
                        var FilterListitem = expFull.Where(_QCell => _QCell._parentID == ArgumentSubList.First()._id);
                        IEnumerable<string> QryResults = from Selcted_List in FilterListitem select Selcted_List._value;

                        tmpFirstArgValue = string.Empty;
                        foreach (string i in QryResults)
                            tmpFirstArgValue = tmpFirstArgValue + " " + i;



                        currRetType = ParseValidityOperandsType(expFull, ArgumentSubList);
                        List<ParameterDescreption> FuncParams = funcDesc.Parameters;
                        if (FuncParams[argsCounter].Type != currRetType)
                        {
                            if (ArgumentSubList.Count > 0)
                            {


                                this.tokensToColor.Add(new MagicTokenSpan(ArgumentSubList.First()._span, _buffer.CurrentSnapshot, "Error#24"));

                            }
                            else
                            {

                                this.tokensToColor.Add(new MagicTokenSpan(tmpCell._span, _buffer.CurrentSnapshot, "Error#24.1"));
                            }

                            return string.Empty;
                        }

                        eqOpExpected = false;

                        argsCounter = argsCounter + 1;
                        // After the third argument argsCounter is 3, so className holds that
                        // argument's text.
                        if (argsCounter == 3)
                        {
                            className = tmpFirstArgValue.Replace('\'', ' ').Trim();
                        }

                        tmpFirstArgValue = string.Empty;

                        ArgumentSubList.Clear();
                    }
                    else if (beginFunc)
                    {
                        ArgumentSubList.Add(tmpCell);

                        if (argsCounter > 0)
                        {
                            if ((argsCounter + 1) == countArguments)
                            {
                                if (!eqOpExpected)
                                {
                                    eqOpExpected = true;
                                    BeginToken = Globals.eTokenType.close_parenthesis;

                                }
                            }
                            else if (!eqOpExpected)
                            {
                                eqOpExpected = true;
                                BeginToken = Globals.eTokenType.comma;

                            }
                        }
                        else if (!eqOpExpected)
                        {
                            eqOpExpected = true;
                            BeginToken = Globals.eTokenType.comma;

                        }

                    }
                }
            }
            return className;
        }

        #endregion
        /// <summary>
        /// end is exclusive, so the length is end minus offset.
        /// </summary>
        private Span GetSpanOfSubstring(int offset, int end)
        {
            return new Span(offset, end - offset);
        }

        /// <summary>
        /// Converts an expression that names variables and objects into the tagged development
        /// form. Each variable token becomes a tagged getVarName lookup carrying its kind number,
        /// its identifier from the lookup, bpID and flowID; each object token becomes a tagged
        /// lookup of its identifier; other tokens stay. A name the lookup can't resolve becomes a
        /// not-found text in braces.
        /// </summary>
        public string DepExp2DevExp(string depExp, int bpID, int flowID)
        {
            tokenizer = new Tokenizer(depExp, Globals.FunctionNames);
            tokenizer.NextToken();
            string newString = string.Empty;
            // The tokenizer reads the string it was given, so replacements made in depExp don't
            // move its positions.
            while (tokenizer.type != Globals.eTokenType.end_of_formula)
            {
                switch (tokenizer.type)
                {
                    case Globals.eTokenType.flow_var:
                    case Globals.eTokenType.global_var:
                    case Globals.eTokenType.context_var:
                    case Globals.eTokenType.bp_var:
                        // Variables take the IDs passed in, through the fields VariableDevString
                        // reads.
                        varFlowID = flowID.ToString();
                        varBPID = bpID.ToString();
                        newString = VariableDevString(tokenizer);
                        break;
                    default:
                        if (CanRetrieveOBJDetails(tokenizer.type))
                        {
                            newString = OBJDevString(tokenizer);
                        }
                        else
                        {
                            newString = tokenizer.value.ToString();
                        }
                        break;
                }

                string tokenString = tokenizer.value.ToString();
                if (tokenString != newString)
                {
                    // A flow reference's converted form replaces the whole expression, not just
                    // its token.
                    if (tokenizer.type != Globals.eTokenType.flow_ref)
                    {
                        // string.Replace swaps every occurrence of the token's text anywhere in
                        // depExp.
                        depExp = depExp.Replace(tokenString, newString);
                    }
                    else
                    {
                        depExp = newString;
                    }
                }
                newString = string.Empty;
                tokenizer.NextToken();
            }

            return depExp;

        }

        /// <summary>
        /// Turns tagged lookups back into stored names without runtime wrapping.
        /// </summary>
        public string DevExp2DepExp(string devExp)
        {
            return DevExpManipulation(devExp, false);
        }

        /// <summary>
        /// runtimeParams must hold at least four entries, in order direction, expected type, flow
        /// ID and BP ID; they stay in fields that the runtime wrappers read.
        /// </summary>
        public string DevExp2RuntimeExp(string devExp, string[] runtimeParams)
        {
            expressionDirection = runtimeParams[0];
            expressionExpectedType = runtimeParams[1];
            varFlowID = runtimeParams[2];
            varBPID = runtimeParams[3];
            return DevExpManipulation(devExp, true);
        }

        /// <summary>
        /// Finds each pair of tags, resolves the lookup between them and replaces the whole tagged
        /// text, tags included, with the result. Example: a tag, getODSName(g), a tag resolves g in
        /// the ODS repository. A pair without a known lookup name is skipped, and a tag without a
        /// partner ends the loop.
        /// </summary>
        private string DevExpManipulation(string devExp, bool isRuntimeProcess)
        {
            int postion = devExp.IndexOf(ExpressionTag);
            int postionn = 0;
            while (postion != -1)
            {
                // postionn is the next tag after the opening one, the closing tag of this pair.
                postionn = devExp.IndexOf(ExpressionTag, postion + 1);
                try
                {

                    if (postionn != -1)
                    {
                        // Starting just after the opening tag with length postionn - postion runs
                        // to the end of the closing tag, so tokenText holds the lookup text
                        // followed by the closing tag.
                        string tokenText = devExp.Substring(postion + ExpressionTag.Length, postionn - postion);
                        Globals.Repository repositoryType = Globals.Repository.None;
                        int startPosition = GetStartPosition(tokenText, out repositoryType);
                        if (startPosition != -1)
                        {

                            int nFirstPosition = tokenText.IndexOf("(");
                            int nLastPosition = tokenText.LastIndexOf(")");
                            // The argument is the text between the first ( and the last ) of
                            // tokenText.
                            string replaceText = tokenText.Substring(nFirstPosition + 1, nLastPosition - nFirstPosition - 1);
                            replaceText = OBJDepString(replaceText, repositoryType, isRuntimeProcess);
                            string realtoken = devExp.Substring(postion, postionn - postion + ExpressionTag.Length);

                            // Replace swaps every copy of this tagged text, so repeated lookups of
                            // the same object are resolved in one pass.
                            devExp = devExp.Replace(realtoken, replaceText);
                            if (devExp != string.Empty)
                            {
                                postion = devExp.IndexOf(ExpressionTag, postion + 1);
                            }

                        }
                        else
                        {
                            // Searching from just past the closing tag's start skips this pair and
                            // leaves it in the text.
                            postion = devExp.IndexOf(ExpressionTag, postionn + 1);
                        }
                    }
                    else
                    {
                        break;

                    }

                }
                catch (NullReferenceException e)
                {
                    // Only a null reference, such as a lookup returning no result array, is caught
                    // here; the search then skips past the closing tag, leaving the token untouched.
                    System.Windows.MessageBox.Show("Exception while Manipulation Development Expression " + e.Source + ":" + e.StackTrace);
                    postion = devExp.IndexOf(ExpressionTag, postionn + 1);
                }

            }

            return devExp;
        }

        /// <summary>
        /// Builds the tagged form of a variable: getVarName with the kind number, the quoted
        /// identifier from position 2 of the lookup result, the BP ID and the flow ID. A null
        /// result or an empty identifier gives the not-found text instead. BP variables get the
        /// default kind and repository None.
        /// </summary>
        private string VariableDevString(Tokenizer tokenizer)
        {
            Globals.VariableKind kind = GetVariableKind(tokenizer.type);
            Globals.Repository repositoryType = GetRepositoryType(tokenizer.type);
            object[] methodResult = null;

            methodResult = this.PullObjData(tokenizer.value.ToString(), 0, (int)repositoryType, 0, false);

            if (methodResult != null)
            {
                string guid = (string)methodResult[2];
                if (guid != string.Empty)
                {
                    return ExpressionTag + GetObjExpressionTag(tokenizer.type) + "(" + (int)kind + ",'" + guid + "'," + varBPID + "," + varFlowID + ")" + ExpressionTag;
                }
            }

            return "{" + GetNotFoundText(repositoryType) + ": " + tokenizer.value.ToString() + " not found}";
        }

        /// <summary>
        /// Builds the tagged form of an object: its lookup name and the identifier in parentheses.
        /// Flow references take the identifier from position 0 of the lookup result and everything
        /// else from position 2; flow and node references are also asked for by converter type.
        /// </summary>
        private string OBJDevString(Tokenizer tokenizer)
        {
            Globals.Repository repositoryType = GetRepositoryType(tokenizer.type);
            Globals.ExpConverterType expConvType = Globals.ExpConverterType.None;
            string objName = tokenizer.value.ToString();

            switch (repositoryType)
            {
                case Globals.Repository.FlowReference:
                    expConvType = Globals.ExpConverterType.FlowReference;
                    break;
                case Globals.Repository.MapperNode:
                    expConvType = Globals.ExpConverterType.NodeReference;
                    break;
                default:
                    break;
            }

            object[] methodResult = null;
            methodResult = this.PullObjData(objName, 0, (int)repositoryType, (int)expConvType, false);

            if (methodResult != null)
            {
                string guid;
                if (expConvType != Globals.ExpConverterType.FlowReference)
                {
                    guid = (string)methodResult[2];
                }
                else
                {
                    guid = (string)methodResult[0];
                }
                if (guid != string.Empty)
                {
                    return ExpressionTag + GetObjExpressionTag(tokenizer.type) + "(" + guid + ")" + ExpressionTag;
                }
            }

            return "{" + GetNotFoundText(repositoryType) + ": " + objName + "not found}";

        }

        /// <summary>
        /// Detects which lookup name a tagged text uses, testing in a fixed order with the variable
        /// name first and taking the first one found anywhere in the text; returns its position, or
        /// -1 with repository None.
        /// </summary>
        private int GetStartPosition(string tokenText, out Globals.Repository repositoryType)
        {
            int startPosition = tokenText.IndexOf(getVariableName);
            if (startPosition != -1)
            {
                repositoryType = Globals.Repository.GeneralVariables;
                return startPosition;
            }

            startPosition = tokenText.IndexOf(getODSName);
            if (startPosition != -1)
            {
                repositoryType = Globals.Repository.ODS;
                return startPosition;
            }

            startPosition = tokenText.IndexOf(getUDSName);
            if (startPosition != -1)
            {
                repositoryType = Globals.Repository.UDS;
                return startPosition;
            }

            startPosition = tokenText.IndexOf(getPSSName);
            if (startPosition != -1)
            {
                repositoryType = Globals.Repository.PSS;
                return startPosition;
            }
            startPosition = tokenText.IndexOf(getConverterName);
            if (startPosition != -1)
            {
                repositoryType = Globals.Repository.Converter;
                return startPosition;
            }
            startPosition = tokenText.IndexOf(getNodeName);
            if (startPosition != -1)
            {
                repositoryType = Globals.Repository.MapperNode;
                return startPosition;
            }
            startPosition = tokenText.IndexOf(getFlowName);
            if (startPosition != -1)
            {
                repositoryType = Globals.Repository.FlowReference;
                return startPosition;
            }

            repositoryType = Globals.Repository.None;
            return -1;

        }

        /// <summary>
        /// Resolves one tagged lookup's argument through the handler, passing 1 as the second
        /// argument where name lookups pass 0. A variable's argument is kind, quoted identifier, BP
        /// ID and flow ID; the identifier, still quoted, is looked up. The result's position 1 is
        /// the resolved text, or position 0 for a flow reference at runtime, and at runtime other
        /// results are wrapped by GetRuntimeExpression. A null result throws
        /// NullReferenceException, which DevExpManipulation catches.
        /// </summary>
        private string OBJDepString(string replaceText, Globals.Repository repositoryType, bool isRuntimeProcess)
        {
            string[] strArray;
            string bp_guid;
            string flow_guid;
            if (repositoryType == Globals.Repository.GeneralVariables)
            {
                strArray = replaceText.Split(',');
                replaceText = strArray[1];
                repositoryType = GetVariableKindRepositoryType(int.Parse(strArray[0]));
                if (repositoryType == Globals.Repository.FlowVariables)
                {
                    bp_guid = strArray[2];
                    flow_guid = strArray[3];
                    // When both fields are 0 the IDs already set by DevExp2RuntimeExp or
                    // DepExp2DevExp stay in place.
                    if ((int.Parse(bp_guid) != 0) || (int.Parse(flow_guid) != 0))
                    {
                        varFlowID = flow_guid;
                        varBPID = bp_guid;
                    }
                }
            }

            Globals.ExpConverterType expConvType = Globals.ExpConverterType.None;
            switch (repositoryType)
            {
                case Globals.Repository.FlowReference:
                    expConvType = Globals.ExpConverterType.FlowReference;
                    break;
                case Globals.Repository.MapperNode:
                    expConvType = Globals.ExpConverterType.NodeReference;
                    break;
                default:
                    break;
            }
            object[] methodResult = null;
            methodResult = this.PullObjData(replaceText, 1, (int)repositoryType, (int)expConvType, isRuntimeProcess);
            string resultStr = string.Empty;
            // At runtime a flow reference resolves to position 0 of the result; an empty value
            // falls through to the not-found text.
            if (isRuntimeProcess && (repositoryType == Globals.Repository.FlowReference))
            {
                resultStr = (string)methodResult[0];
                if (resultStr != string.Empty)
                {
                    return resultStr;
                }

            }
            else
            {
                resultStr = (string)methodResult[1];
                // varExpectedType must be set before GetRuntimeExpression runs, since the H-case
                // default values are chosen from it.
                varExpectedType = (string)methodResult[3];


                if (resultStr != string.Empty)
                {

                    if (isRuntimeProcess)
                    {

                        resultStr = GetRuntimeExpression(resultStr,repositoryType);
                    }
                    return resultStr;

                }
            }
            return "{" + GetNotFoundText(repositoryType) + " GUID: " + replaceText + "not found}";
        }

        /// <summary>
        /// Maps token types to repositories; BP variables and all non-object tokens give None.
        /// </summary>
        private Globals.Repository GetRepositoryType(Globals.eTokenType cellType)
        {
            switch (cellType)
            {
                case Globals.eTokenType.global_var:
                    return Globals.Repository.GlobalVariable;
                case Globals.eTokenType.context_var:
                    return Globals.Repository.ContextVariable;
                case Globals.eTokenType.flow_var:
                    return Globals.Repository.FlowVariables;

                case Globals.eTokenType.ods_obj:
                    return Globals.Repository.ODS;
                case Globals.eTokenType.uds_obj:
                    return Globals.Repository.UDS;

                case Globals.eTokenType.pss_obj:
                    return Globals.Repository.PSS;

                case Globals.eTokenType.cnv_obj:
                    return Globals.Repository.Converter;

                case Globals.eTokenType.node_obj:
                    return Globals.Repository.MapperNode;

                case Globals.eTokenType.flow_ref:
                    return Globals.Repository.FlowReference;
                default:
                    return Globals.Repository.None;

            }

        }

        /// <summary>
        /// Only global, context and flow variables have a kind; anything else gets the enum's
        /// default value.
        /// </summary>
        private Globals.VariableKind GetVariableKind(Globals.eTokenType cellType)
        {
            switch (cellType)
            {
                case Globals.eTokenType.global_var:
                    return Globals.VariableKind.GlobalVariable;
                case Globals.eTokenType.context_var:
                    return Globals.VariableKind.ContextVariable;
                case Globals.eTokenType.flow_var:
                    return Globals.VariableKind.FlowVariable;
                default:
                    return default(Globals.VariableKind);
            }

        }

        /// <summary>
        /// Label used in the not-found texts, empty for repositories not listed.
        /// </summary>
        private string GetNotFoundText(Globals.Repository repositoryType)
        {

            switch (repositoryType)
            {
                case Globals.Repository.GlobalVariable:
                    return "Global Variable";

                case Globals.Repository.ContextVariable:
                    return "Context Variable";
                case Globals.Repository.FlowVariables:
                    return "Flow Variable";

                case Globals.Repository.ODS:
                    return "ODS";
                case Globals.Repository.UDS:
                    return "UDS";

                case Globals.Repository.PSS:
                    return "PSS";

                case Globals.Repository.Converter:
                    return "Converter";

                case Globals.Repository.MapperNode:
                    return "Node Path";

                case Globals.Repository.FlowReference:
                    return "Flow ID";

                default:
                    return string.Empty;
            }

        }

        /// <summary>
        /// The three variable types share getVarName, which is why the variable's kind number
        /// travels in the tagged argument.
        /// </summary>
        private string GetObjExpressionTag(Globals.eTokenType cellType)
        {
            switch (cellType)
            {
                case Globals.eTokenType.flow_var:
                case Globals.eTokenType.global_var:
                case Globals.eTokenType.context_var:
                    return getVariableName;

                case Globals.eTokenType.ods_obj:
                    return getODSName;
                case Globals.eTokenType.uds_obj:
                    return getUDSName;

                case Globals.eTokenType.pss_obj:
                    return getPSSName;

                case Globals.eTokenType.cnv_obj:
                    return getConverterName;

                case Globals.eTokenType.node_obj:
                    return getNodeName;

                case Globals.eTokenType.flow_ref:
                    return getFlowName;

                default:
                    return string.Empty;
            }

        }

        /// <summary>
        /// Inverse of GetVariableKind for the kind number stored in a tagged variable; any other
        /// number gives None.
        /// </summary>
        private Globals.Repository GetVariableKindRepositoryType(int varKindInt)
        {
            Globals.VariableKind varKind = (Globals.VariableKind)varKindInt;
            switch (varKind)
            {
                case Globals.VariableKind.GlobalVariable:
                    return Globals.Repository.GlobalVariable;
                case Globals.VariableKind.ContextVariable:
                    return Globals.Repository.ContextVariable;
                case Globals.VariableKind.FlowVariable:
                    return Globals.Repository.FlowVariables;

                default:
                    return Globals.Repository.None;
            }
        }

        /// <summary>
        /// Token types DepExp2DevExp converts through OBJDevString; the variable types listed here
        /// are already handled by the case before this check.
        /// </summary>
        private bool CanRetrieveOBJDetails(Globals.eTokenType cellType)
        {
            switch (cellType)
            {
                case Globals.eTokenType.flow_var:
                case Globals.eTokenType.global_var:
                case Globals.eTokenType.context_var:
                case Globals.eTokenType.ods_obj:
                case Globals.eTokenType.uds_obj:
                case Globals.eTokenType.pss_obj:
                case Globals.eTokenType.cnv_obj:
                case Globals.eTokenType.node_obj:
                case Globals.eTokenType.flow_ref:
                    return true;
                default:
                    return false;

            }
        }

        /// <summary>
        /// Wraps a resolved name for runtime use by repository: ODS, UDS, converter and PSS names
        /// get nameRapper on both sides, variables get the direction-specific accessor, and node
        /// and flow references and anything else come back unchanged.
        /// </summary>
        private string GetRuntimeExpression(string depString, Globals.Repository repositoryType)
        {

            switch (repositoryType)
            {
                case Globals.Repository.ODS:
                case Globals.Repository.UDS:
                case Globals.Repository.Converter:
                case Globals.Repository.PSS:

                    return nameRapper + depString + nameRapper;


                case Globals.Repository.MapperNode:
                    return depString;
                case Globals.Repository.FlowVariables:
                    return FlowVarRuntimeExpression(depString);

                case Globals.Repository.ContextVariable:
                    return ContextVarRuntimeExpression(depString);

                case Globals.Repository.GlobalVariable:
                    return GlobalVarRuntimeExpression(depString);

                case Globals.Repository.FlowReference:
                default:
                    return depString;

            }
        }

        /// <summary>
        /// Fallback value used in the H case, chosen by varExpectedType as set by the latest
        /// OBJDepString call; A and B share one form, and unknown types get the empty-text form.
        /// </summary>
        private string GetDefaultVarValue()
        {
            switch (varExpectedType)
            {
                case "A":
                case "B":
                    return "ASCIIChr (39)&' '&ASCIIChr (39)";
                case "N":
                    return "0";
                case "D":
                    return "ASCIIChr (39)&'00/00/0000'&ASCIIChr (39)&'Date'";
                case "T":
                    return "ASCIIChr (39)&'00:00:00'&ASCIIChr (39)&'Time'";
                case "L":
                    return "ASCIIChr (39)&'False'&ASCIIChr (39)&'Log'";
                default:
                    return "ASCIIChr (39)&''&ASCIIChr (39)";
            }
                    
        }

        private string FlowVarRuntimeExpression(string depString)
        {
            switch (expressionDirection)
            {


                    // GetParam(BPGuid&FlowGuid&FlowVarGuid)
                case "I":
                    // PadLeft only adds zeros, so an ID longer than 12 characters is kept whole
                    // and lengthens the key.
                    string retExp = "GetParam ('" + varBPID.PadLeft(12,'0') + varFlowID.PadLeft(12,'0') + depString.Trim() + "')";
                    // For expected type H the read is wrapped so a null value yields
                    // GetDefaultVarValue instead, and the whole expression is put in single
                    // quotes.
                    if (expressionExpectedType != "H")
                    {
                        return retExp;
                    }
                    else// Make defaults for H case
                    {
                       string defaultVal= GetDefaultVarValue();
                       return "'IF(ISNULL(" + retExp + ")," + defaultVal + "," + retExp + ")'";
                    }

                case "O":
                    return "SetParam ('" + varBPID.PadLeft(12,'0') + varFlowID.PadLeft(12,'0') + depString.Trim() + "',<$MG_VALUE$>)";
                case "N":
                case "S":
                    return varBPID.PadLeft(12, '0') + varFlowID.PadLeft(12, '0') + depString.Trim();
                case "X":
                    return "ASCIIChr (39)&RepStr (" + varBPID.PadLeft(12, '0') + varFlowID.PadLeft(12, '0') + depString.Trim() + ",ASCIIChr (39),ASCIIChr (39)&ASCIIChr (39)&ASCIIChr (39)&ASCIIChr (39))&ASCIIChr (39)";
                default:
                    return depString;


            }
        }

        /// <summary>
        /// Same directions as for flow variables, keyed by the trimmed identifier alone; S isn't
        /// handled here and falls to the default, returning depString untrimmed.
        /// </summary>
        private string ContextVarRuntimeExpression(string depString)
        {
            switch (expressionDirection)
            {

                case "I":
                    string retExp = "GetParam ('" + depString.Trim() + "')";
                    if (expressionExpectedType != "H")
                    {
                        return retExp;
                    }
                    else// Make defaults for H case
                    {
                       string defaultVal= GetDefaultVarValue();
                       return "'IF(ISNULL(" + retExp + ")," + defaultVal + "," + retExp + ")'";
                    }
                case "O":
                    return "SetParam ('" + depString.Trim() + "',<$MG_VALUE$>)";
                case "N":
                    return depString.Trim();
                case "X":
                    return "ASCIIChr (39)&RepStr (" + depString.Trim() + ",ASCIIChr (39),ASCIIChr (39)&ASCIIChr (39)&ASCIIChr (39)&ASCIIChr (39))&ASCIIChr (39)";
                default:
                    return depString;
            }
        }

        /// <summary>
        /// Like the context variable form, with SharedValGet and SharedValSet in place of GetParam
        /// and SetParam.
        /// </summary>
        private string GlobalVarRuntimeExpression(string depString)
        {
            switch (expressionDirection)
            {

                case "I":
                    string retExp = "SharedValGet ('" + depString.Trim() + "')";
                    if (expressionExpectedType != "H")
                    {
                        return retExp;
                    }
                    else// Make defaults for H case
                    {
                       string defaultVal= GetDefaultVarValue();
                       return "'IF(ISNULL(" + retExp + ")," + defaultVal + "," + retExp + ")'";
                    }
                case "O":
                    return "SharedValSet ('" + depString.Trim() + "',<$MG_VALUE$>)";
                case "N":
                    return depString.Trim();
                case "X":
                    return "ASCIIChr (39)&RepStr (" + depString.Trim() + ",ASCIIChr (39),ASCIIChr (39)&ASCIIChr (39)&ASCIIChr (39)&ASCIIChr (39))&ASCIIChr (39)";
                default:
                    return depString;
            }
        }

        private string BPVarRuntimeExpression(string depString)
        {
            switch (expressionDirection)
            {


                case "I":
                    string retExp = "'SharedValGet ('&ASCIIChr (39)&'" + varBPID.PadLeft(12, '0') + depString.Trim() + "'&ASCIIChr (39)&')'";
                    if (expressionExpectedType != "H")
                    {
                        return retExp;
                    }
                    else// Make defaults for H case
                    {
                       string defaultVal= GetDefaultVarValue();
                       return "'IF(ISNULL(" + retExp + ")," + defaultVal + "," + retExp + ")'";
                    }
                case "O":
                    return "'SharedValSet ('&ASCIIChr (39)&'" + varBPID.PadLeft(12, '0') + depString.Trim() + "'&ASCIIChr (39)&',<$MG_VALUE$>)'";
                case "N":
                    return varBPID.PadLeft(12, '0') + depString.Trim();
                case "X":
                    return "ASCIIChr (39)&RepStr (" + varBPID.PadLeft(12, '0') + depString.Trim() + ",ASCIIChr (39),ASCIIChr (39)&ASCIIChr (39)&ASCIIChr (39)&ASCIIChr (39))&ASCIIChr (39)";
                default:
                    return depString;


            }
        }
    }
}
