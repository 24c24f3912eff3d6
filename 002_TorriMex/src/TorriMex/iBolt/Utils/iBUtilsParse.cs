/*
 * Runs a reflection-driven text search over an object graph and shows the results. Find starts
 * GetAttributes at the root, which tests marked leaf properties with FindText and recurses into
 * container properties, and into List entries through GetAttributesFromList. The walk state is
 * static: a dotted property path with its outer control name, a stack of list-entry nodes that new
 * matches attach to, and the top-level match list, which Find wraps into an iBUtilsResult before
 * resetting. Calls must not overlap, since they share this state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Controls;



namespace TorriMex.iBolt.Utils
{
    class iBUtilsParse
    {
       /// <summary>
       /// Top-level nodes of the current Find call; replaced after each call because the stored
       /// result keeps this list object.
       /// </summary>
       static List<iBUtilsData> textsearchlistData = new List<iBUtilsData>();
       /// <summary>
       /// Find only appends here, so each call adds to earlier results.
       /// </summary>
       public static List<iBUtilsResult> _TextSearchResults = new List<iBUtilsResult>();
       /// <summary>
       /// Stack of list-entry nodes being filled; _ChildDataindex is its top index, -1 when empty,
       /// and a match attaches to the top entry instead of the top-level list.
       /// </summary>
       static List<iBUtilsData> _childData = new List<iBUtilsData>();
       static int _ChildDataindex = -1;
       /// <summary>
       /// Dotted path of the container properties currently entered, such as "Settings.Mapping";
       /// empty at the root.
       /// </summary>
       static string _propertyName;
       /// <summary>
       /// Control name from the outermost container property's attribute; it takes precedence over
       /// the attribute of nested matches.
       /// </summary>
       static string _XAMLControlName;
       static Type _GUIClassType;
       /// <summary>
       /// Search options read by iBUtilsAttribute when it builds each Regex.
       /// </summary>
       public static string SearchString = "txt";
       public static bool MatchCase        =false;
       public static bool MatchWholeWord   =false;
       public static bool UseWildards      =false;
       public static bool UseRegularExpressions = false;
       public static iBTool _Execute = iBTool.TextSearch;
       
       /// <summary>
       /// The root is walked with row 0. A result is recorded only when something matched, but the
       /// modal dialog opens either way, so Find returns only after it closes.
       /// </summary>
       public static void Find(object Dataobj,iBStep GUIClassRef)
       {
            if (Dataobj ==null)
                return;
           Stopwatch stopWatch = new Stopwatch();
           stopWatch.Start();

           GetAttributes(Dataobj,0);
            if (textsearchlistData.Count > 0)
            {
                iBUtilsResult Result = CreateTextSearchResult(GUIClassRef);
                _TextSearchResults.Add(Result);
                
            }
                // Runs after CreateTextSearchResult so the next call starts with an empty path and
                // a fresh top-level list.
                resetStaticVars();
           stopWatch.Stop();
           // Get the elapsed time as a TimeSpan value.
           TimeSpan ts = stopWatch.Elapsed;

           // Format the TimeSpan value.
           string elapsedTime = String.Format("Hours :{0}\nMinutes :{1}\nSeconds :{2}\n Mili seconds :{3}",ts.Hours,ts.Minutes,ts.Seconds,ts.TotalMilliseconds);
           // The dialog builds its tree from _TextSearchResults, so the result must be added
           // before it opens.
           iBUtilsView lView = new iBUtilsView();
           lView.ShowDialog();
       }

       /// <summary>
       /// BPID is fixed at 0 and FlowID comes from the flow that owns the step. The result holds
       /// the textsearchlistData list object itself.
       /// </summary>
       private static iBUtilsResult CreateTextSearchResult(iBStep GUIClassRef)
       {
           iBUtilsResult Result = new iBUtilsResult()
           {
               BPID = 0,
               FlowID = GUIClassRef.FlowRef.FlowEditorPane.FlowNode.FlowProperties.ID,
               StepID = GUIClassRef.StepProperties.ID,
               StepReference = GUIClassRef,
               TextSearchData = textsearchlistData
           };
           return Result;
       }

       /// <summary>
       /// Pops the top node; paired with addChildData so that _ChildDataindex stays at Count - 1.
       /// </summary>
       private static void removeChildData()
       {
           _childData.RemoveAt(_ChildDataindex);
           _ChildDataindex--; 
       }

       private static void addChildData(iBUtilsData TSData)
       {
           _ChildDataindex++;
           _childData.Add(TSData);
       }

       /// <summary>
       /// Each entry gets its own node, pushed so that matches inside the entry attach to it. The
       /// node is kept only if it gained children, going to the enclosing entry when there is one,
       /// or else to the top-level list. For a property Rows with three entries where only entry 1
       /// matches on Name, one node for row 1 is kept, holding a Name leaf.
       /// </summary>
       private static void GetAttributesFromList(IList mylist, iBUtilsAttribute myatr, string propName)
       {
           iBUtilsData immediateparent = null;
           iBUtilsData currentData = null;
           if (mylist != null)
           {
               int i = 0;
               foreach (var item1 in mylist)
               {
                   if (_ChildDataindex > -1)
                   {
                       immediateparent = _childData[_ChildDataindex];

                       if (immediateparent.TextSearchList == null)
                       {
                           immediateparent.TextSearchList = new List<iBUtilsData>();
                       }
                       // The list itself is passed as value, so the node's DataValue is set only
                       // when the attribute gives a GUIClassType.
                       currentData = CreateTextSearchData(mylist, i, propName, myatr, null);
                       addChildData(currentData);
                       GetAttributes(item1, i);
                       if (currentData.TextSearchList != null &&  currentData.TextSearchList.Count > 0)
                       {
                           immediateparent.TextSearchList.Add(currentData);
                       }
                       removeChildData();
                   }
                   else
                   {
                       currentData = CreateTextSearchData(mylist, i, propName, myatr, null);
                       addChildData(currentData);
                       GetAttributes(item1, i);
                       if (currentData.TextSearchList != null && currentData.TextSearchList.Count > 0)
                       {
                          textsearchlistData.Add(currentData);
                       }
                       removeChildData();
                   }

                   i++;
               }
               return;
           }
       }

       /// <summary>
       /// True if the instance's type or any base type is built from the given generic definition,
       /// so a class deriving from List&lt;T&gt; also counts. instance must not be null.
       /// </summary>
       public static bool IsInstanceOfGenericType(Type genericType, object instance)
       {
           Type type = instance.GetType();
           while (type != null)
           {
               if (type.IsGenericType &&
                   type.GetGenericTypeDefinition() == genericType)
               {
                   return true;
               }
               type = type.BaseType;
           }
           return false;
       }

        public static bool IsObjectType(object instance)
        {
            Type type = instance.GetType();
            while (type != null)
            {
                if (type == typeof(object))
                {
                    return true;
                }
                type = type.BaseType;
            }
            return false;
        }
     

       /// <summary>
       /// Assigns a new list rather than clearing, because the result just stored refers to the old
       /// one and Clear would empty it.
       /// </summary>
       private static void resetStaticVars()
       {
           _propertyName = "";
           _XAMLControlName = null;
           _GUIClassType = null;
          textsearchlistData = null;
          textsearchlistData = new List<iBUtilsData>();
       }

       /// <summary>
       /// Only properties with iBUtilsAttribute and a non-null value are visited. Non-Skip
       /// properties are leaves tested with FindText; Skip properties are entered, extending the
       /// dotted path for single objects or going entry by entry for lists. _index is the row of
       /// the enclosing list entry and is stamped on every match found below it.
       /// </summary>
       private static void GetAttributes(Object obj, int _index)
       {
           // A List passed in directly, such as a list entry that is itself a List, is handled
           // entry by entry with no attribute.
           bool isListType = IsInstanceOfGenericType(typeof(List<>), obj);
           if (!isListType)
           {
               Type type = obj.GetType();
               PropertyInfo[] propertyInfos = type.GetProperties();

               foreach (PropertyInfo item in propertyInfos)
               {
                   iBUtilsAttribute myatr = (iBUtilsAttribute)Attribute.GetCustomAttribute(item, typeof(iBUtilsAttribute));
                   if (myatr != null)
                   {
                       object value = item.GetValue(obj, null);
                       if (value != null)
                       {
                           if (!myatr.Skip)
                           {
                               bool passValidation = false;
                               string Data = null;
                               // The value is turned into a string and tested only when the
                               // attribute's tools include TextSearch or All and the walk runs
                               // TextSearch.
                               if (myatr.iBToolUtility.HasFlag(iBTool.TextSearch) ||
                                   myatr.iBToolUtility.HasFlag(iBTool.All))
                               {
                                   if (_Execute == iBTool.TextSearch)
                                   {
                                       Data = Convert.ToString(value);
                                       passValidation = myatr.FindText(Data, SearchString);
                                   }
                               }
                               if (myatr.iBToolUtility.HasFlag(iBTool.Checker) ||
                                   myatr.iBToolUtility.HasFlag(iBTool.All))
                               {
                                   if (_Execute == iBTool.Checker)
                                   {
                                   }
                               }
                               if (myatr.iBToolUtility.HasFlag(iBTool.CrossReference) ||
                                   myatr.iBToolUtility.HasFlag(iBTool.All))
                               {
                                   if (_Execute == iBTool.CrossReference)
                                   {
                                       
                                   }
                               }
                               if (passValidation)
                                {
                                   string Label = null;
                                   // LabelPropertyName must name a public string property of the
                                   // same type; its value on this object becomes the match's
                                   // label.
                                   if (myatr.LabelPropertyName != null)
                                   {
                                       PropertyInfo info1 = type.GetProperty(myatr.LabelPropertyName);
                                       Label = (string)info1.GetValue(obj, null);
                                 }

                                    // Inside a list entry the match joins that entry's node; at
                                    // the root it goes to the top-level list.
                                    if (_ChildDataindex > -1)
                                    {
                                        
                                        iBUtilsData immediateparent = _childData[_ChildDataindex];

                                        if (immediateparent.TextSearchList == null)
                                        {
                                            immediateparent.TextSearchList = new List<iBUtilsData>();
                                        }
                                        immediateparent.TextSearchList.Add(CreateTextSearchData(Data, _index, item.Name, myatr, Label));
                                    }
                                    else
                                    {
                                           textsearchlistData.Add(CreateTextSearchData(Data, _index, item.Name, myatr, Label));
                                    }
                                }
                               
                           }
                           else
                           {
                               isListType = IsInstanceOfGenericType(typeof(List<>), value);


                               if (!isListType)
                               {
                                   // The path grows before the recursive call and ResetData
                                   // removes that segment after it, so later siblings see the
                                   // original path.
                                   updatePropertyName(item, myatr);
                                  
                                   GetAttributes(value, _index);
                                   ResetData();
                               }
                               else
                               {
                                   GetAttributesFromList((IList)value, myatr, item.Name);
                               }
                           }
                       }
                   }
               }
               return;
           }
           GetAttributesFromList((IList)obj, null, null);

         

       }

       /// <summary>
       /// With path "Settings" and property "Source", DataPropertyName is "Settings.Source". The
       /// outer control name takes precedence over the attribute's own. DataValue is kept for
       /// strings, and for other values only when a GUIClassType is known.
       /// </summary>
       private static iBUtilsData CreateTextSearchData(object value, int rowID, string propertyName, iBUtilsAttribute myatr, string LabelName)
       {
           iBUtilsData Tempdata = new iBUtilsData();
           Tempdata.RowID = rowID;
           Tempdata.DataPropertyName = string.IsNullOrEmpty(_propertyName) ? propertyName : _propertyName + "." + propertyName;
           Tempdata.ControlName = string.IsNullOrEmpty(_XAMLControlName) ? (myatr == null ? null : myatr.ControlName) : _XAMLControlName;
           Tempdata.GUIClassType = myatr == null ? null : myatr.GUIClassType;
           Tempdata.LabelName = LabelName;
           if (value.GetType() == typeof(String))
           {
               Tempdata.DataValue = value;
           }
           else if (Tempdata.GUIClassType != null)
           {
               Tempdata.DataValue = value;
           }
           return Tempdata;
       }

       private static void updatePropertyName(PropertyInfo item, iBUtilsAttribute myatr)
       {
           // The first segment also captures the outer control name and GUI type, which stay until
           // ResetData removes that segment.
           if (string.IsNullOrEmpty(_propertyName))
           {
               _propertyName += item.Name;
               _XAMLControlName = myatr.ControlName;
               _GUIClassType = myatr.GUIClassType;
           }
           else
           {
               _propertyName = _propertyName + "." + item.Name;
           }
       }

       private static void ResetData()
       {
           // Drops the last segment: "Settings.Mapping" becomes "Settings", while a single segment
           // such as "Settings" clears the path and the captured control name and type.
           int i = _propertyName.LastIndexOf('.');
           if (i > 0)
           {
               string newPropName = _propertyName.Remove(i);
               _propertyName = newPropName;
           }
           else
           {
               _propertyName = "";
               _XAMLControlName = null;
               _GUIClassType = null;
           }
       }

    }
}
