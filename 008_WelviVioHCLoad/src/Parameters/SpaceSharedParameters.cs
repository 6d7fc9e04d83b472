/*
 * Binds shared parameters to the MEP Spaces category of the active document as instance
 * parameters, each change inside its own transaction. Binding points the application at a shared
 * parameter file and then binds every definition in it. AddSpaceAnnotateParameter adds one named
 * integer definition to the currently open shared parameter file, and binds it only when newly
 * created. The two AlreadyAddedSharedParameter overloads test existing bindings, by GUID for
 * external definitions and otherwise by name and category; HasLoadParam uses the name test.
 */
using System.IO;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.HCLoad.Parameters
{
    public class SpaceSharedParameters
    {
        const string m_sAnnotateParamName = "HYAnnotateText";
        const string m_sAnnotateParamGuid = "30c1c8cb-21b8-4016-9d6b-f1321061b195";
        /// <summary>
        /// The group AddSpaceAnnotateParameter looks up, or creates if missing.
        /// </summary>
        const string m_sOtherParamGroupName = "WelviVio Other"; 

        private static readonly BuiltInCategory SpaceCat = 
            BuiltInCategory.OST_MEPSpaces;
        /// <summary>
        /// Used only by AddSharedParameters; AddSpaceAnnotateParameter inserts without a group.
        /// </summary>
        private static readonly BuiltInParameterGroup paramCat =
            BuiltInParameterGroup.PG_DATA;

        public static string AnnotateParamName
        {
            get { return m_sAnnotateParamName; }
        }

        //设置项目的共享参数和属性
        public static bool Binding(string sSharedParamFileName, UIApplication rvtUIApp)
        {
            //1.检查共享参数文件是否存在
            if (!File.Exists(sSharedParamFileName))
            {
                // False when the file is missing, and below when AddSharedParameters rolls back.
                return false;
            }

            //2.把共享参数文件加载到当前的rvtApp里面
            Application rvtApp = rvtUIApp.Application;
            // This is an application-wide setting, so the file stays selected after the call, and
            // OpenSharedParameterFile reads from it.
            rvtApp.SharedParametersFilename =
                sSharedParamFileName;
            DefinitionFile defFile = rvtApp.OpenSharedParameterFile();

            //3.创建对应的共享参数
            return AddSharedParameters(defFile, rvtUIApp);
        }

        /// <summary>
        /// 创建共享参数SharedParameters
        /// </summary>
        /// <param name="defFile">共享参数文件</param>
        /// <param name="rvtUIApp">当前UI应用</param>
        public static bool AddSharedParameters(DefinitionFile defFile, UIApplication rvtUIApp)
        {
            //1.锁定文档
            Application rvtApp = rvtUIApp.Application;
            // Needs an active UI document; the transaction is opened on its document.
            Document rvtDoc = rvtUIApp.ActiveUIDocument.Document;
            Transaction trans = new Transaction(rvtDoc, "WelviVio_HCLoad_AddSharedParameters");
            try
            {
                trans.Start();

                //2.创建实例绑定
                CategorySet catSet = rvtApp.Create.NewCategorySet();
                // One instance binding to the Spaces category is shared by all definitions bound
                // below.
                Category rvtCat = rvtDoc.Settings.Categories[SpaceCat];
                catSet.Insert(rvtCat);
                InstanceBinding insBinding = rvtApp.Create.NewInstanceBinding(catSet);

                //3.获取参数绑定对象
                BindingMap paraBinding = rvtDoc.ParameterBindings;

                //4. 获取共享参数文件里面所有的Groups
                DefinitionGroups groups = defFile.Groups;
                // Already bound definitions are re-inserted, which replaces their binding with
                // this Spaces binding; the others are inserted. A file with two groups of three
                // definitions gives six calls.
                foreach (DefinitionGroup group in groups)
                {
                    foreach (Definition def in group.Definitions)
                    {
                        //遍历Definitions
                        //5.判断参数是否已经绑定
                        if (AlreadyAddedSharedParameter(rvtDoc, def, SpaceCat))
                        {
                            paraBinding.ReInsert(def, insBinding, paramCat);
                        }
                        else
                        {
                            //6.共享参数没有绑定，进行绑定（参数名，实例绑定，实例分组）
                            paraBinding.Insert(def, insBinding, paramCat);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // Rolling back moves the status off Started, so the finally block does not commit
                // and false is returned.
                trans.RollBack();
                e.ToString();
                return false;
            }
            finally
            {
                //7.提交
                if (trans.GetStatus() == TransactionStatus.Started)
                {
                    // Reached on the normal path, where the transaction is still started.
                    trans.Commit();
                }
            }
            return true;
        }

        public static bool AddSpaceAnnotateParameter(UIApplication rvtUIApp)
        {
            Application rvtApp = rvtUIApp.Application;
            Document rvtDoc = rvtUIApp.ActiveUIDocument.Document;
            Transaction trans = new Transaction(rvtDoc, "WelviVio_HCLoad_AddSpaceAnnotateParameter");
           
            try
            {
                trans.Start();
                // Uses whatever shared parameter file the application has set, such as one chosen
                // by Binding; new groups and definitions are added to that file.
                DefinitionFile defFile = rvtApp.OpenSharedParameterFile();
                DefinitionGroups groups = defFile.Groups;
                DefinitionGroup group = groups[m_sOtherParamGroupName];
                if(null == group) group = groups.Create(m_sOtherParamGroupName);
                Definition paramDef = group.Definitions[m_sAnnotateParamName];
                // Binding happens only when the definition was just created. If the file already
                // has the name, this call binds nothing.
                if (null == paramDef)
                {
                    // Integer type, with false passed as the visible argument.
                    paramDef = group.Definitions.Create(m_sAnnotateParamName, ParameterType.Integer, false);
                    CategorySet catSet = rvtApp.Create.NewCategorySet();
                    Category rvtCat = rvtDoc.Settings.Categories[SpaceCat];
                    catSet.Insert(rvtCat);
                    InstanceBinding insBinding = rvtApp.Create.NewInstanceBinding(catSet);
                    BindingMap paraBinding = rvtDoc.ParameterBindings;
                    paraBinding.Insert(paramDef, insBinding);
                }
                trans.Commit();
            }
            catch (System.Exception e)
            {
                // Rolls back only if the transaction started, then disposes it and reports false.
                if (trans.GetStatus() == TransactionStatus.Started)
                {
                    trans.RollBack();
                }
                trans.Dispose();
                e.ToString();
                return false;
            }

            return true;
        }

        /// <summary>
        /// 判断共享参数是否已经绑定
        /// </summary>
        /// <param name="paraName">参数的名称</param>
        /// <param name="boundCategory">类别</param>
        /// <returns>true：已经绑定</returns>
        private static bool AlreadyAddedSharedParameter(Document doc, string paraName, BuiltInCategory boundCategory)
        {
            //如果指定的SpaceType参数被绑定在了Space类别上，那么认为其已经绑定了
            //如果指定的SpaceType参数被绑定在了Wall类别(or other类别)上，那么Wall类别还未绑定
            //如果指定的SpaceType参数没有被绑到任何类别上，那么该SpaceType参数还未绑定
            try
            {
                // Returns true at the first binding whose definition name equals paraName and
                // whose categories include boundCategory, compared as the category's integer id
                // against the enum's int value. A binding that is not an ElementBinding throws
                // inside the try and yields false.
                BindingMap bMap = doc.ParameterBindings;
                DefinitionBindingMapIterator it = bMap.ForwardIterator();
                while (it.MoveNext())
                {
                    //先判断是否为该参数         
                    if (it.Key.Name.Equals(paraName))
                    {
                        //然后判断该Category是否为指定类别
                        ElementBinding elementBinding = it.Current as ElementBinding;
                        CategorySet categorySet = elementBinding.Categories;
                        foreach (Category category in categorySet)
                        {
                            if (category.Id.IntegerValue.Equals((int) boundCategory))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                e.ToString();
                return false;
            }

            return false;
        }


        /// <summary>
        /// boundCategory matters only on the name fallback; for an external definition, any binding
        /// with the same GUID counts, whatever its name.
        /// </summary>
        public static bool AlreadyAddedSharedParameter(Document doc, Definition def, BuiltInCategory boundCategory)
        {
            //对共享参数进行检测，通过guid的判断，避免因为重名（存在其他guid但def的Name一致的项目参数）导致的绑定失败
            //将其他Definition的转为ExternalDefinition才能进行GUID判断
            ExternalDefinition _def = def as ExternalDefinition;
            if (_def == null)
            {
                //如果不是ExternalDefinition，那么还是用Name进行判断
                return AlreadyAddedSharedParameter(doc, def.Name, boundCategory);
            }
            try
            {
                BindingMap bMap = doc.ParameterBindings;
                DefinitionBindingMapIterator it = bMap.ForwardIterator();
                while (it.MoveNext())
                {
                    //先判断是否为该参数         
                    ExternalDefinition _exDef = it.Key as ExternalDefinition;
                    if (_exDef != null)
                    {
                        {
                            if (_exDef.GUID.Equals(_def.GUID))
                            {
                                //不判断类别了，反正只有HYAnnotat一个SharedParameters
                                return true;
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                e.ToString();
                return false;
            }

            return false;
        }


        public static bool SetParaNullId(Parameter parameter)
        {
            // The id is built from the int value of BuiltInParameter.INVALID and written only when
            // the parameter is not read-only; the result reports whether Set was called. As a
            // model change, it needs the caller's open transaction.
            ElementId elementId = new ElementId((int) BuiltInParameter.INVALID);
            if (parameter.IsReadOnly == false)
            {
                parameter.Set(elementId);
                return true;
            }

            return false;
        }

        public static bool HasLoadParam(Document doc)
        {
            // Tests by name only, so any binding with the annotate parameter's name on the Spaces
            // category counts, shared or not.
            return AlreadyAddedSharedParameter(doc, SpaceSharedParameters.m_sAnnotateParamName, SpaceCat);
        }
    }
}
