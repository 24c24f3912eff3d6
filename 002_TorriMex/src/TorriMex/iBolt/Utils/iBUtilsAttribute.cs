/*
 * Marks a property for the reflection walk in iBUtilsParse and carries its display metadata:
 * control name, label property, GUI class type, the tools that apply and a Skip flag. Each
 * constructor fills a different subset; GUIClassType and iBToolUtility also have setters, so they
 * can be given as named arguments. FindText does the match test, building a Regex from the search
 * text according to the static option flags on iBUtilsParse, so those flags must be set before a
 * search runs.
 */
using System;
using System.Text.RegularExpressions;
namespace TorriMex.iBolt.Utils
{
     /// <summary>
     /// At most one per property, and only on properties; Attribute.GetCustomAttribute in
     /// iBUtilsParse expects no more than one.
     /// </summary>
     [AttributeUsage(AttributeTargets.Property, AllowMultiple=false)]
    class iBUtilsAttribute : Attribute
    {
         private string  _ControlName;
        private Type _GUIClassType;
        private bool _Skip;
         private string _LabelPropertyName;
         private iBTool _iBToolUtility;
        

         public string ControlName
         {
             get
             {
                 return _ControlName;
             }
         }

         /// <summary>
         /// When true, iBUtilsParse does not test this property's value but descends into it, or
         /// into each entry when the value is a List.
         /// </summary>
         public bool Skip
         {
             get
             {
                 return _Skip;
             }
         }

        /// <summary>
        /// Name of a sibling property on the same object whose string value becomes the label of a
        /// match.
        /// </summary>
        public string LabelPropertyName
         {
             get
             {
                 return _LabelPropertyName;
             }
         }

         public Type GUIClassType 
         { 
             get { return _GUIClassType; } 
             set 
             { 
                 _GUIClassType = value; 
             } 
         }

         /// <summary>
         /// Checked with HasFlag in iBUtilsParse; a property is text-searched only when this
         /// includes TextSearch or All.
         /// </summary>
         public iBTool iBToolUtility
         {
             get
             {
                 return _iBToolUtility;
             }
             set
             {
                 _iBToolUtility = value;
             }
         }


         public iBUtilsAttribute()
        {

        } 

        public iBUtilsAttribute(string controlName)
        {
            _ControlName = controlName;
        } 
         public iBUtilsAttribute(iBTool tool,string controlName)
        {
            _iBToolUtility = tool;
            _ControlName = controlName;
        } 
        public iBUtilsAttribute(string controlName, string LabelPropertyName)
        {
            _ControlName = controlName;
            _LabelPropertyName = LabelPropertyName;
        } 

         public iBUtilsAttribute(string controlName,bool Skip)
         {
             _ControlName = controlName;
             _Skip = Skip;
         } 

         /// <summary>
         /// Returns whether the pattern built from the global options matches anywhere in the
         /// input; whole-word matching is added inside GetRegExpression.
         /// </summary>
         public  bool FindText(string _inputtext, string _searchText)
         {
             bool found = false;
             Regex MyRegex = GetRegExpression(_searchText);
             Match MyRegexMatch;
             if (iBUtilsParse.MatchWholeWord)
             {
                 MyRegexMatch = MyRegex.Match(_inputtext);
                 found = MyRegexMatch.Success;
             }
             else
             {
                 MyRegexMatch = MyRegex.Match(_inputtext);
                 found = MyRegexMatch.Success;
             }
             return found;
         }

          private Regex GetRegExpression(string regExString)
          {
              // With UseRegularExpressions set, the search text is used as a pattern unchanged.
              if (!iBUtilsParse.UseRegularExpressions)
              {
                  if (iBUtilsParse.UseWildards)
                  {
                      // In wildcard mode, * matches any run of word characters and ? matches one.
                      // Other regex metacharacters are escaped, so they match literally.
                      // For example, "ab*" becomes \bab\w*\b.
                      regExString = Regex.Escape(regExString).Replace(@"\*", @"\w*");
                      regExString = regExString.Replace(@"\?", @"\w");
                      regExString = string.Format("{0}{1}{0}", @"\b", regExString);
                  }
                  else
                  {
                      // Plain mode escapes every metacharacter, so "a.b" matches only a literal
                      // dot, not "axb".
                      regExString = Regex.Escape(regExString);
                  }
              }

              if (iBUtilsParse.MatchWholeWord)
                  regExString = string.Format("{0}{1}{0}", @"\b", regExString);

              Regex regEx;
              // Case-insensitive unless MatchCase is set.
              if (iBUtilsParse.MatchCase)
                  regEx = new Regex(regExString);
              else
                  regEx = new Regex(regExString, RegexOptions.IgnoreCase);
              return regEx;
          }
        }

      
}
