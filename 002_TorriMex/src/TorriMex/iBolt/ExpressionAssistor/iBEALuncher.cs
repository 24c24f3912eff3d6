/*
 * Opens the expression editor dialog for an expression and returns the dialog's result, leaving
 * the edited text in the static field Text. Both overloads build a fresh Parser with an
 * ExpConverter bound to the data provider, hand the parser and the starting text to the dialog,
 * then fill its lists of functions, environment variables, global variables and context variables
 * before showing it. The second overload also lists flow variables and mapper source nodes, and it
 * takes its type string straight from the attribute.
 */
using System;
using System.Collections.Generic;
using iBoltParser;
using TorriMex.ExpressionAssistor;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Converters;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.ExpressionAssistor
{
    internal class iBEALuncher
    {
        /// <summary>
        /// Receives the edited text through the out argument of ShowEditorDialog; each call
        /// overwrites it, so callers read it right after the call returns.
        /// </summary>
        public static String Text;

        public static bool? LunchExpressionAssistor(String text, iBExpression expression, CommonDataProvider dataProvider)
        {
            // Turns the enum's underlying number, via its decimal text, into the single character
            // with that code; for instance a value of 65 would give "A". The dialog receives the
            // type as this one-character string.
            String type = Convert.ToChar(int.Parse(expression.ExpectedType.ToString("d"))).ToString();
            Parser pInParameter = new Parser();
            ExpConverter convertorInParameter = new ExpConverter(pInParameter);
            convertorInParameter.DataProvider = dataProvider;
            ExpressionEditorDialog expression_editor_dialog = new ExpressionEditorDialog(iBGlobalFactory.getComponentModel(), pInParameter, text, type);

            expression_editor_dialog.SetFunctionList(iBUtility.GetFunctionNames());
            expression_editor_dialog.SetEnvVariableList(iBUtility.HashT2Dictionary(Environment.GetEnvironmentVariables()));
            VariableListDataProvider vListDataProvider = new VariableListDataProvider(dataProvider);
            // One provider serves every list here: RepositoryType must be set before each GetList
            // call, since it picks which repository the list comes from.
            vListDataProvider.RepositoryType = RepositoryType.GlobalVariable;
            expression_editor_dialog.SetGlobalVariableList(vListDataProvider.GetList());
            vListDataProvider.RepositoryType = RepositoryType.ContextVariable;
            expression_editor_dialog.SetContextVariableList(vListDataProvider.GetList());
            expression_editor_dialog.SetFuncDescFilePath(iBConstants.iBoltRootPath);
            return expression_editor_dialog.ShowEditorDialog(out Text);
        }

        public static bool? LunchExpressionAssistor(String text, ExpectedTypeAttribute expType, CommonDataProvider dataProvider, List<String> mapperNodesCollection)
        {
            Parser pInParameter = new Parser();
            ExpConverter convertorInParameter = new ExpConverter(pInParameter);
            convertorInParameter.DataProvider = dataProvider;
            ExpressionEditorDialog expression_editor_dialog = new ExpressionEditorDialog(iBGlobalFactory.getComponentModel(), pInParameter, text, expType.ExpectedType);

            expression_editor_dialog.SetFunctionList(iBUtility.GetFunctionNames());
            expression_editor_dialog.SetEnvVariableList(iBUtility.HashT2Dictionary(Environment.GetEnvironmentVariables()));
            VariableListDataProvider vListDataProvider = new VariableListDataProvider(dataProvider);
            // Same order as the first overload, with a third switch to FlowVariables before
            // SetVariableList.
            vListDataProvider.RepositoryType = RepositoryType.GlobalVariable;
            expression_editor_dialog.SetGlobalVariableList(vListDataProvider.GetList());
            vListDataProvider.RepositoryType = RepositoryType.ContextVariable;
            expression_editor_dialog.SetContextVariableList(vListDataProvider.GetList());
            vListDataProvider.RepositoryType = RepositoryType.FlowVariables;
            expression_editor_dialog.SetVariableList(vListDataProvider.GetList());
            expression_editor_dialog.SetFuncDescFilePath(iBConstants.iBoltRootPath);
            expression_editor_dialog.SetSourceNodes(mapperNodesCollection);
            return expression_editor_dialog.ShowEditorDialog(out Text);
        }

    }
}
