/*
 * Design-time CodeDom serializer for ImageListView. It lets the serializer registered for the
 * control's base type produce the usual statements. It then appends a SetColumnHeader call for
 * each column whose settings differ from the defaults.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.CodeDom;

namespace WelviVio.Controls.ImgListView
{
    class ImageListViewSerializer : CodeDomSerializer
    {
        public override object Deserialize(IDesignerSerializationManager manager, object codeObject)
        {
            // The serializer is asked for under the base type, not under ImageListView itself, so
            // the request does not resolve back to this class.
            CodeDomSerializer s = (CodeDomSerializer)manager.GetSerializer(typeof(ImageListView).BaseType, typeof(CodeDomSerializer));
            return s.Deserialize(manager, codeObject);
        }

        public override object Serialize(IDesignerSerializationManager manager, object value)
        {
            CodeDomSerializer s = (CodeDomSerializer)manager.GetSerializer(typeof(ImageListView).BaseType, typeof(CodeDomSerializer));
            object codeObject = s.Serialize(manager, value);

            if (codeObject is CodeStatementCollection)
            {
                CodeStatementCollection statements = (CodeStatementCollection)codeObject;
                CodeExpression controlRef = SerializeToExpression(manager, value);

                // The extra calls need an expression that refers to the control. Without one, only
                // the base statements are returned.
                if (controlRef != null && value is ImageListView)
                {
                    int index = 0;
                    foreach (ImageListView.ImageListViewColumnHeader c in ((ImageListView)value).Columns)
                    {
                        // A column counts as default when its text equals DefaultText, its width
                        // is 100, its display index equals its position, and it is visible exactly
                        // when it is one of the first four. For example, a visible column at
                        // position 5 is written out.
                        if (c.Text != c.DefaultText || c.Width != 100 || c.DisplayIndex != index || (index < 4) != c.Visible)
                        {
                            CodeMethodInvokeExpression ms = new CodeMethodInvokeExpression(
                                controlRef, "SetColumnHeader",
                                new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(ColumnType)), Enum.GetName(typeof(ColumnType),c.Type)),
                                new CodePrimitiveExpression(c.Text),
                                new CodePrimitiveExpression(c.Width),
                                new CodePrimitiveExpression(c.DisplayIndex),
                                new CodePrimitiveExpression(c.Visible));

                            // Index 1 is the text argument; when the text is unchanged it is
                            // dropped, leaving type, width, display index and visibility.
                            if (c.Text == c.DefaultText) ms.Parameters.RemoveAt(1);

                            statements.Add(ms);
                        }
                        index++;
                    }
                }

                return codeObject;
            }

            // When the base result is not a statement collection, plain CodeDomSerializer
            // serialization is used and no column calls are added.
            return base.Serialize(manager, value);
        }
    }
}
