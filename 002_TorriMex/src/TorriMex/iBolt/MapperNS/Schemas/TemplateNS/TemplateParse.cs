/*
 * Builds a template schema's field tree from markers in the template file. Parse reads the file as
 * ASCII text, and ParseStreem scans it for tokens starting with "<!$MG", recording each one as an
 * MgTags entry in TagsCollection. BuildNodesByArray then walks that list in order, adding a
 * FieldTemplate for each plain, IF or ELSE marker and a nested ComplexField for each REPEAT block.
 * Two stacks track the open IF and REPEAT blocks during scanning. tagIndex is shared across the
 * recursive tree build, so one instance serves a single Parse call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;

namespace TorriMex.iBolt.MapperNS.Schemas.TemplateNS
{
    class TemplateParse 
    {
        /// <summary>
        /// Every marker starts with this prefix; the constants after it add the marker kind, and a
        /// plain tag or IF is followed by its name up to the closing '&gt;'.
        /// </summary>
        const string MGprefix = "<!$MG";
        const string MGtag = "<!$MG_";
        const string MGif = "<!$MGIF_";
        const string MGelse = "<!$MGELSE";
        const string MGendIF = "<!$MGENDIF";
        const string MGrepeat = "<!$MGREPEAT";
        const string MGendrepeat = "<!$MGENDREPEAT";
        /// <summary>
        /// Counts REPEAT blocks so that each gets a unique name, Repeat1, Repeat2 and so on, in
        /// file order.
        /// </summary>
        int mgrepeatCount = 0;

        List<MgTags> TagsCollection = new List<MgTags>();
        Stack<string> mgIFStackNames = new Stack<string>();
        Stack<string> mgRepeatStackNames = new Stack<string>();
        Template _schema;
        public void Parse(Template templateSchema)
        {
            _schema = templateSchema;
            string filename = templateSchema.TemplateFile;
            // A missing file leaves the field tree untouched and raises no error.
            if (System.IO.File.Exists(filename))
            {
                string streem = "";
                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    // Loops until the whole length is consumed or Read returns 0, because Read can
                    // return fewer bytes than asked for.
                    byte[] b = new byte[fs.Length];
                    int iWritten = (int)fs.Length;
                    int counter = 0;
                    while (iWritten > 0)
                    {
                        int l = fs.Read(b, counter, iWritten);
                        if (l == 0) // end of file
                            break;
                        counter += l;
                        iWritten -= l;
                        
                        streem += System.Text.Encoding.ASCII.GetString(b);

                    }
                }
                TagsCollection.Clear();
                ParseStreem(streem);
                BuildNodesByArray(templateSchema.RootField);
                
               
            }
             
           
          
        }

        private void ParseStreem(string streem)
        {
            string name = "";

            while (streem.Length > 0)
            {

                // Text before the next marker is dropped; when no marker is left, scanning ends.
                int pos = streem.IndexOf(MGprefix);
                if (pos < 0)
                    return;

                streem = streem.Substring(pos);

                MG_TAG_TYPE tagType = getTagType(streem);
                switch (tagType)
                {
                    case MG_TAG_TYPE.TAG:
                        {

                            streem = streem.Substring(MGtag.Length);
                            // The name runs to the first '>', so "<!$MG_Customer>" gives
                            // "Customer". The remaining text keeps the '>', so the next IndexOf
                            // search starts past this marker.
                            name = streem.Substring(0, streem.IndexOf(">"));
                            streem = streem.Substring(streem.IndexOf(">"));
                        }
                        break;
                    case MG_TAG_TYPE.IF:
                        {

                            streem = streem.Substring(MGif.Length);
                            // The IF name is pushed so that a later ELSE can label itself after
                            // it.
                            name = streem.Substring(0, streem.IndexOf(">"));
                            mgIFStackNames.Push(name);
                            streem = streem.Substring(streem.IndexOf(">"));

                        }
                        break;

                    case MG_TAG_TYPE.ELSE:
                        {
                            streem = streem.Substring(MGelse.Length);
                            name = streem.Substring(0, streem.IndexOf(">"));
                            // The ELSE name pairs it with the open IF on the stack; an ELSE with
                            // no open IF makes Peek throw. ENDIF pops the open IF.
                            name = "Else(" + mgIFStackNames.Peek() + ")";
                            streem = streem.Substring(streem.IndexOf(">"));

                        }
                        break;

                    case MG_TAG_TYPE.ENDIF:
                        {
                            streem = streem.Substring(MGendIF.Length);
                            name = streem.Substring(0, streem.IndexOf(">"));
                            streem = streem.Substring(streem.IndexOf(">"));
                            // An ENDIF with no open IF is ignored rather than throwing.
                            if (mgIFStackNames.Count > 0)
                                mgIFStackNames.Pop();
                        }
                        break;

                    case MG_TAG_TYPE.REPEAT:
                        {
                            streem = streem.Substring(MGrepeat.Length);
                            name = streem.Substring(0, streem.IndexOf(">"));
                            // The text after REPEAT is read and then discarded; the block is named
                            // from the counter instead and pushed, so tags inside it carry that
                            // name in their path.
                            name = "Repeat" + (++mgrepeatCount).ToString();
                            streem = streem.Substring(streem.IndexOf(">"));
                            mgRepeatStackNames.Push(name);
                        }
                        break;

                    case MG_TAG_TYPE.ENDREPEAT:
                        {
                            streem = streem.Substring(MGendrepeat.Length);
                            name = streem.Substring(0, streem.IndexOf(">"));
                            streem = streem.Substring(streem.IndexOf(">"));
                            // Pops the innermost open REPEAT before the entry is recorded, so the
                            // ENDREPEAT entry's path lies outside the block it closes; an
                            // ENDREPEAT with no open REPEAT makes Pop throw.
                            mgRepeatStackNames.Pop();
                        }
                        break;

                    default:
                        {
                            // For an unrecognised marker only the prefix is skipped, and the entry
                            // added below has type ERROR and keeps the previous marker's name.
                            streem = streem.Substring(MGprefix.Length);
                        }
                        break;

                }

                // Every marker, control markers included, becomes an entry; BuildNodesByArray
                // relies on the IF, ELSE, REPEAT and ENDREPEAT entries staying in file order.
                MgTags tag = new MgTags();
                tag.tagType = tagType;
                tag.tagName = name;
                addTagToCollection(tag);



                    
            }

        }

        private void addTagToCollection(MgTags tag)
       {
               bool TagExist = false;
               // Only plain tags are de-duplicated, by name, across the whole file whatever block
               // they are in; a repeated tag keeps its first entry and path.
               if (tag.tagType == MG_TAG_TYPE.TAG)
               {
                   foreach (MgTags tg in TagsCollection)
                   {
                       if (tg.tagName == tag.tagName)
                       {
                           TagExist = true;
                           break;
                       }
                   }
               }
               if (!TagExist)
               {
                   string tagIdentifier = "";
                   // Enumerating a Stack starts from the most recently pushed item, so nested
                   // blocks appear innermost first: inside Repeat1 and then Repeat2, tag "X" gets
                   // the identifier "Repeat2/Repeat1/X".
                   foreach (string str in mgRepeatStackNames)
                   {
                       tagIdentifier += (tagIdentifier.Trim() == "" ? "" : "/") + str;
                   }
                   tagIdentifier += (tagIdentifier.Trim() == "" ? "" : "/") + tag.tagName;
                   // tagPath adds the schema's root prefix in front; tagIdentifier is the bare
                   // block path.
                   tag.tagPath = _schema.SchemaRootPrefix + tagIdentifier;
                   tag.tagIdentifier = tagIdentifier;
                   TagsCollection.Add(tag);
               }
       }

        private MG_TAG_TYPE getTagType(string strToCheck)
        {
            // Each keyword is compared against a prefix of the same length, so the text from the
            // marker onward must be at least as long as the keyword being tested, or Substring
            // throws.
            if (strToCheck.Substring(0, MGtag.Length) == MGtag)
                return MG_TAG_TYPE.TAG;
            if (strToCheck.Substring(0, MGelse.Length) == MGelse)
                return MG_TAG_TYPE.ELSE;
            if (strToCheck.Substring(0, MGendIF.Length) == MGendIF)
                return MG_TAG_TYPE.ENDIF;
            if (strToCheck.Substring(0, MGendrepeat.Length) == MGendrepeat)
                return MG_TAG_TYPE.ENDREPEAT;
            if (strToCheck.Substring(0, MGif.Length) == MGif)
                return MG_TAG_TYPE.IF;
            if (strToCheck.Substring(0, MGtag.Length) == MGtag)
                return MG_TAG_TYPE.TAG;
            if (strToCheck.Substring(0, MGrepeat.Length) == MGrepeat)
                return MG_TAG_TYPE.REPEAT;

            return MG_TAG_TYPE.ERROR;
         
        }

        #region On the Fly Push and Pop of tags
        /// <summary>
        /// Shared cursor into TagsCollection; recursive calls advance it, so the caller resumes
        /// after the nested block.
        /// </summary>
        int tagIndex = 0;
        /// <summary>
        /// Adds fields under ParentField from tagIndex onward, returning at the ENDREPEAT that
        /// closes the current block or at the end of the list.
        /// </summary>
        private void BuildNodesByArray(Field ParentField)
        {
            while (tagIndex<TagsCollection.Count)
            {
                if (TagsCollection[tagIndex].tagType == MG_TAG_TYPE.TAG)
                {
                   Field f = new FieldTemplate(TagsCollection[tagIndex], _schema);
                   _schema.AddField(f, ParentField);
                }

                if (TagsCollection[tagIndex].tagType == MG_TAG_TYPE.IF)
                {
                    Field f = new FieldTemplate(TagsCollection[tagIndex], _schema);
                    _schema.AddField(f, ParentField);
                }
                if (TagsCollection[tagIndex].tagType == MG_TAG_TYPE.ELSE)
                {
                    Field f = new FieldTemplate(TagsCollection[tagIndex], _schema);
                    _schema.AddField(f, ParentField);
                }
                if (TagsCollection[tagIndex].tagType == MG_TAG_TYPE.REPEAT)
                {
                    // A REPEAT becomes a complex field named after its Repeat counter, and the
                    // entries up to its ENDREPEAT are built beneath the field that AddField
                    // returns.
                    Field f = new ComplexField();
                    f.FieldName = TagsCollection[tagIndex].tagName;
                    f.FieldName = TagsCollection[tagIndex].tagName;
                    f.Identifier = TagsCollection[tagIndex].tagName;

                    Field Tmp =_schema.AddField(f, ParentField);
                    // The first increment steps past the REPEAT entry. After the nested call
                    // returns at the ENDREPEAT, the second steps past that entry too, so the
                    // enclosing level does not stop on it.
                    tagIndex++;
                    BuildNodesByArray(Tmp);
                    tagIndex++;
                    continue;
                }
                // Returns without advancing, leaving tagIndex on the ENDREPEAT for the caller to
                // skip.
                if (TagsCollection[tagIndex].tagType == MG_TAG_TYPE.ENDREPEAT)
                {
                    return;

                }
             

                // ENDIF and ERROR entries add no field and are simply passed over.
                tagIndex++;
            }
        
        }
        #endregion

    }
}
