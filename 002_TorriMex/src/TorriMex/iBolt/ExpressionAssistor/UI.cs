/*
 * Provides the property-grid editor that opens the expression assistor for an expression property,
 * plus attributes that encode an expected value type and direction as one-letter codes. EditValue
 * takes the expected type from the property's ExpectedTypeAttribute or, failing that, from the
 * edited field's magic type, and finds the data context through an iBGenericAttribute or the
 * owning mapper's common data. For mapper fields it also passes the display names of the field's
 * source nodes. The assistor's text replaces the value only when the assistor reports success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.NodeTypes.Mapper.Expressions;
using TorriMex.iBolt.Attributes;

namespace TorriMex.iBolt.ExpressionAssistor
{
    class ExpectedTypeAttribute : Attribute
    {
        public string ExpectedType { get; set; }

        public ExpectedTypeAttribute(MagicType expType)
        {
            // Codes: Alpha A, Numeric N, Logical L, Date D, Time T, BLOB B; any other MagicType
            // throws ArgumentException, so the attribute cannot be built for it.
            this.ExpectedType = ConvertExpType(expType);
        }

        private string ConvertExpType(MagicType type)
        {
            switch (type)
            {
                case MagicType.Alpha:
                    return "A";
                case MagicType.Numeric:
                    return "N";
                case MagicType.Logical:
                    return "L";
                case MagicType.Date:
                    return "D";
                case MagicType.Time:
                    return "T";
                case MagicType.BLOB:
                    return "B";
            }
            throw new ArgumentException();
        }
    }

    class ExpectedDirectionAttribute : Attribute
    {
        public string ExpectedDirection { get; set; }

        public ExpectedDirectionAttribute(Direction expDirection)
        {
            // Input maps to I, Output to O, Both to B; other values throw ArgumentException.
            this.ExpectedDirection = ConvertExpDirection(expDirection);
        }

        private string ConvertExpDirection(Direction type)
        {
            switch (type)
            {
                case Direction.Input:
                    return "I";
                case Direction.Output:
                    return "O";
                case Direction.Both:
                    return "B";
            }
            throw new ArgumentException();
        }
    }

    class UIExpressionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The dialog button is offered only for an editable property of an actual object;
            // otherwise the grid shows no editor.
            if (context != null && context.Instance != null && !context.PropertyDescriptor.IsReadOnly)
                return UITypeEditorEditStyle.Modal;
            return UITypeEditorEditStyle.None;
        }

        private ExpectedTypeAttribute getMapperAttribute(ITypeDescriptorContext context)
        {
            // Treats the edited object as a SimpleField; magic types outside the six listed return
            // null, leaving the assistor without an expected type.
            SimpleField sField = (SimpleField)context.Instance;

            switch (sField.MagicFieldType)
            {
                case MagicType.Alpha:
                    return new ExpectedTypeAttribute(MagicType.Alpha);
                case MagicType.BLOB:
                    return new ExpectedTypeAttribute(MagicType.BLOB);
                case MagicType.Date:
                    return new ExpectedTypeAttribute(MagicType.Date);
                case MagicType.Logical:
                    return new ExpectedTypeAttribute(MagicType.Logical);
                case MagicType.Numeric:
                    return new ExpectedTypeAttribute(MagicType.Numeric);
                case MagicType.Time:
                    return new ExpectedTypeAttribute(MagicType.Time);
                default:
                    return null;
            }            
        }

        private List<string> buildSourceNodes(ITypeDescriptorContext context)
        {
            Field field = (Field)context.Instance;
            // Keeps only each node's display name, in the order the expression list returns them.
            List<ExpressionStruct> nodes = BuildExpressionStructList.getExpressionFieldList(field);
            List<string> contextNodes = new List<string>();
            foreach (ExpressionStruct node in nodes)
            {
                contextNodes.Add(node.displayName);
            }

            return contextNodes;
        }
        
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (value == null)
            {
                // A null property value is edited as an empty string.
                value = string.Empty;
            }

            ExpectedTypeAttribute expressionType = (ExpectedTypeAttribute)context.PropertyDescriptor.Attributes[typeof(ExpectedTypeAttribute)];
            iBGenericAttribute iBGData = (iBGenericAttribute)context.PropertyDescriptor.Attributes[typeof(iBGenericAttribute)];

            List<string> sourceNodes = null;

            if (expressionType == null)
            {
                expressionType = getMapperAttribute(context);
            }

            if (context.Instance is Field)
            {
                sourceNodes = buildSourceNodes(context);
            }
            
            // Without the attribute, the data context is rebuilt from the mapper's common data:
            // through the field's parent schema for a Field, or straight from the schema's mapper
            // for a Schema.
            if (iBGData == null)
            {
                if (context.Instance is Field)
                {
                    Field field = context.Instance as Field;
                    iBGData = new iBGenericAttribute(field.SchemaParent.MapperParent.CommonData);
                }
                if (context.Instance is Schema)
                {
                    Schema schema = context.Instance as Schema;
                    iBGData = new iBGenericAttribute(schema.MapperParent.CommonData);
                }
            }
            // Any other instance type leaves no context, so the value is returned untouched
            // without opening the assistor.
            if (iBGData == null)
            {
                return value;
            }

            // The assistor's Text is copied back only when it reports true, so any other outcome
            // keeps the original value.
            if (iBEALuncher.LunchExpressionAssistor((string)value, expressionType, iBGData.DataContext as CommonDataProvider, sourceNodes).Value)
            {
                value = iBEALuncher.Text;
            }

            return value;
        }
    }
}
