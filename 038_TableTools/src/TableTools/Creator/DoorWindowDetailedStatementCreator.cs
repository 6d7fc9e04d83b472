/*
 * Builds the body of a door and window schedule from the active Revit document. CreateTableBody
 * asks GetTypeInfoByCategory for doors and then for windows. That method walks the placed family
 * instances of a category, groups them by type id and, inside each type, counts them per level,
 * keeping the levels sorted by elevation. CreateDataRecord then turns each type into one row per
 * level, filling cells in the order of the given header keys. A running sequence number is shared
 * across doors and windows, and every row of one type carries the same number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Assist;
using TableTools.Utilities;

using TableTools.DataDefine;

namespace TableTools.Creator
{
    public class DoorWindowDetailedStatementCreator : TableCreator
    {
        /// <summary>
        /// Keeps the command data in m_Revit, which is the only route by which
        /// GetTypeInfoByCategory and CreateDataRecord reach the active document.
        /// </summary>
        public DoorWindowDetailedStatementCreator( ExternalCommandData cmdData )
        {
            m_Revit = cmdData;
        }

        /// <summary>
        /// Doors are collected and numbered before windows, and seqNo is not reset between them, so
        /// numbering runs on. Example: two door types, the first placed on three levels, give rows
        /// numbered 1, 1, 1, 2, and the first window type gets 3. An empty category adds no rows
        /// and uses no numbers.
        /// </summary>
        public TableBody CreateTableBody(List<TableHeadCellKey> headerParameters)
        {
            List<TableBodyRow> bodyRows = new List<TableBodyRow>();
            List<DoorWindowTypeInfos> doorTypeInfos = GetTypeInfoByCategory(BuiltInCategory.OST_Doors);
            int seqNo = 1;
            foreach(DoorWindowTypeInfos info in doorTypeInfos)
            {                                                
                List<TableBodyRow> subList = CreateDataRecord(seqNo, info, headerParameters);
                bodyRows.AddRange(subList);
                seqNo++;
            }

            List<DoorWindowTypeInfos> windowTypeInofos = GetTypeInfoByCategory(BuiltInCategory.OST_Windows);
            foreach (DoorWindowTypeInfos info in windowTypeInofos)
            {                
                List<TableBodyRow> subList = CreateDataRecord(seqNo, info, headerParameters);
                bodyRows.AddRange(subList);
                seqNo++;
            }

            return new TableBody(bodyRows);
        }

        /// <summary>
        /// Count of instances of one type on one level; levelElevation is kept only to order
        /// entries inside DoorWindowTypeInfos.
        /// </summary>
        class DoorWindowTypeInfosByLevel
        {
            public string levelName;
            public double levelElevation;
            public int instanceCount;
            public void AddInstanceCount()
            {
                ++instanceCount;
            }
        }

        /// <summary>
        /// All instances of one type, with infosListByLevel holding one entry per level name in
        /// ascending elevation; the caller must create the list before AddInfos runs, as
        /// GetTypeInfoByCategory does.
        /// </summary>
        class DoorWindowTypeInfos
        {
            public ElementId typeId;
            public List<DoorWindowTypeInfosByLevel> infosListByLevel;

            //查找特定楼层的索引，失败返回-1
            private int FindLevelIndex(string levelName)
            {
                // Matches by name through string.CompareTo returning zero, so levels that share a
                // name share one entry whatever their elevations.
                return infosListByLevel.FindIndex((s) => { return s.levelName.CompareTo(levelName) == 0; });
            }

            /// <summary>
            /// Records one more instance on the named level. A known name only bumps its count. A
            /// new name starts at 1 and is inserted before the first entry that Geometry.LessThan
            /// reports as higher, or else appended, which keeps the list ordered by elevation.
            /// Example: with entries at elevations 0 and 20, a new level at 10 is not below entry 0
            /// but is below entry 1, so it is inserted at index 1.
            /// </summary>
            public void AddInfos(string levelName, double levelElevation)
            {
                //当列表为空时，直接添加                                             
                if(infosListByLevel.Count < 1)
                {
                    DoorWindowTypeInfosByLevel info = new DoorWindowTypeInfosByLevel();
                    info.levelName = levelName;
                    info.levelElevation = levelElevation;
                    info.instanceCount = 1;
                    infosListByLevel.Add(info);
                    return;
                }
                //按楼层高度升序排序
                int index = FindLevelIndex(levelName);
                //找到对应的楼层，且已经添加
                if(index >= 0)
                {
                    infosListByLevel[index].AddInstanceCount();
                }
                else  //没有找到设置级别的信息
                {
                    for(int i = 0; i < infosListByLevel.Count; ++i)
                    {
                        if(Geometry.LessThan(levelElevation, infosListByLevel[i].levelElevation))
                        {
                            DoorWindowTypeInfosByLevel info = new DoorWindowTypeInfosByLevel();
                            info.levelName = levelName;
                            info.levelElevation = levelElevation;
                            info.instanceCount = 1;
                            infosListByLevel.Insert(i, info);
                            return;
                        }
                    }

                    // Reached only when no existing entry is higher, so the new level is the
                    // highest so far.
                    DoorWindowTypeInfosByLevel lastInfo = new DoorWindowTypeInfosByLevel();
                    lastInfo.levelName = levelName;
                    lastInfo.levelElevation = levelElevation;
                    lastInfo.instanceCount = 1;
                    infosListByLevel.Add(lastInfo);
                }
            }
        }

        /// <summary>
        /// Returns one entry per type, in the order each type is first met. The collector is
        /// filtered only by category, so the FamilyInstance cast is what drops type elements and
        /// anything else that is not a placed instance.
        /// </summary>
        private List<DoorWindowTypeInfos> GetTypeInfoByCategory(Autodesk.Revit.DB.BuiltInCategory category)
        {
            List<DoorWindowTypeInfos> doorWindowTypeInfos = new List<DoorWindowTypeInfos>();
            
            Document dataDoc = m_Revit.Application.ActiveUIDocument.Document;
            FilteredElementCollector dataCollector = new FilteredElementCollector(dataDoc).OfCategory(category);
            foreach (Element dataItem in dataCollector)
            {
                FamilyInstance dataInstance = dataItem as FamilyInstance;
                if (dataInstance != null)
                {
                    //非常关键得到关键的 属性
                    ElementId typeId = dataInstance.GetTypeId();                    
                    string levelName = dataInstance.Level.Name;
                    double levelElevation = dataInstance.Level.Elevation;
                    // Types are matched by integer id with a linear search over the list built so
                    // far.
                    int index = doorWindowTypeInfos.FindIndex( s => { return s.typeId.IntegerValue == typeId.IntegerValue;} );
                    if(index >= 0)
                    {
                        doorWindowTypeInfos[index].AddInfos(levelName, levelElevation);
                    }
                    else
                    {
                        // First instance of a new type: the level list is created here because
                        // AddInfos reads it immediately.
                        DoorWindowTypeInfos info = new DoorWindowTypeInfos();
                        info.typeId = typeId;
                        info.infosListByLevel = new List<DoorWindowTypeInfosByLevel>();
                        info.AddInfos(levelName, levelElevation);
                        doorWindowTypeInfos.Add(info);
                    }
                }
            }

            return doorWindowTypeInfos;
        }

        /// <summary>
        /// Produces one row per level entry of the type, each with one cell per header key in
        /// header order, so the row width equals the header count. index is the sequence number
        /// written into every one of these rows.
        /// </summary>
        private List<TableBodyRow> CreateDataRecord(int index, DoorWindowTypeInfos typeInfos, List<TableHeadCellKey> headerParameters)
        {
            Document curDoc = m_Revit.Application.ActiveUIDocument.Document;
            List<TableBodyRow> rowsList = new List<TableBodyRow>();

            for (int i = 0; i < typeInfos.infosListByLevel.Count; ++i )
            { 
                //得到指定的门
                FamilySymbol dataSymbol = RevitVersionFuncs.GetElement( curDoc, typeInfos.typeId ) as FamilySymbol;
                if(dataSymbol != null)
                {
                    List<TableBodyCell> recordDataCells = new List<TableBodyCell>();

                    //按需求输入数据行数据 序号，门窗编号，门窗高，门窗宽，门WQ-1011名称，门窗类型, 族名,楼层
                    foreach (TableHeadCellKey temp in headerParameters)
                    {
                        string parameterName = temp.KeyName;
                        TableBodyCell rcd = null;

                        // These keys are filled without reading a parameter: sequence number,
                        // family name, symbol name, per-level count, a fixed unit text and the
                        // level name. Each one adds its cell and skips the parameter lookup below.
                        if (parameterName.CompareTo("序号") == 0)
                        {
                            rcd = new TableBodyCell(TableBodyCell._tagDataType._DT_TEXT, index.ToString());
                            recordDataCells.Add(rcd);
                            continue;
                        }

                        if (parameterName.CompareTo("族名") == 0)
                        {
                            string familyName = dataSymbol.Family.Name;
                            rcd = new TableBodyCell(TableBodyCell._tagDataType._DT_TEXT, familyName);
                            recordDataCells.Add(rcd);
                            continue;
                        }

                        if (parameterName.CompareTo("规格") == 0)
                        {
                            string typeMark = dataSymbol.Name;
                            rcd = new TableBodyCell(TableBodyCell._tagDataType._DT_TEXT, typeMark );
                            recordDataCells.Add(rcd);
                            continue;
                        }

                        if (parameterName.CompareTo("数量") == 0)
                        {
                            rcd = new TableBodyCell(TableBodyCell._tagDataType._DT_TEXT, typeInfos.infosListByLevel[i].instanceCount.ToString());
                            recordDataCells.Add(rcd);
                            continue;
                        }

                        if( parameterName.CompareTo("单位") == 0)
                        {
                            rcd = new TableBodyCell(TableBodyCell._tagDataType._DT_TEXT, "樘" );
                            recordDataCells.Add(rcd);
                            continue;
                        }

                        if (parameterName.CompareTo("楼层") == 0)
                        {
                            rcd = new TableBodyCell(TableBodyCell._tagDataType._DT_TEXT, typeInfos.infosListByLevel[i].levelName);
                            recordDataCells.Add(rcd);
                            continue;
                        }

                        //“编号”为伪命令，用于匹配门窗的类型标记
                        if( parameterName.CompareTo("编号") == 0)
                        {
                            // This key is renamed so that the lookup below reads the type
                            // parameter of that name instead.
                            parameterName = "类型标记";
                        }

                        // Any other key is read as a parameter of the family symbol by name; a
                        // missing parameter, or one without a value, gives an empty cell.
                        Parameter tmpPara = dataSymbol.get_Parameter(parameterName); // 构件参数
                        if (tmpPara == null || !tmpPara.HasValue)
                        {
                            rcd = new TableBodyCell(TableBodyCell._tagDataType._DT_TEXT, "");
                            recordDataCells.Add(rcd);
                            continue;
                        }

                        string parameter;
                        switch (tmpPara.StorageType)
                        {
                            case StorageType.Double:
                                // 长度参数特殊处理
                                double tmpValue = tmpPara.AsDouble();
                                // Doubles pass through AssistFunc.feetToMM and fixed-point
                                // formatting, so every double parameter is treated as a length.
                                parameter = AssistFunc.feetToMM(tmpValue).ToString("f");
                                break;
                            case StorageType.Integer:
                                parameter = tmpPara.AsInteger().ToString();
                                break;
                            case StorageType.String:
                                parameter = tmpPara.AsString();
                                break;
                            case StorageType.ElementId:
                                // ElementId values are shown as their raw integer id, not as the
                                // name of the referenced element.
                                parameter = tmpPara.AsElementId().IntegerValue.ToString();
                                break;
                            case StorageType.None:                                
                            default:
                                parameter = null; //无效数据，需要特殊处理
                                break;
                        }

                        if (parameter != null)  //找到对应的参数，添加数据
                        {
                            rcd = new TableBodyCell(TableBodyCell._tagDataType._DT_TEXT, parameter);
                        }
                        else                   //没有找到，返回空字符串
                        {
                            rcd = new TableBodyCell(TableBodyCell._tagDataType._DT_TEXT, "");
                        }

                        recordDataCells.Add(rcd);

                    }

                    TableBodyRow row = new TableBodyRow(recordDataCells);
                    rowsList.Add(row);

                }
                else    //异常处理，如果dataSymbol == null
                {
                    // When the type id no longer resolves to a FamilySymbol, a row of empty cells
                    // is still added, so the row count still matches the level entries and the
                    // column count still matches the header.
                    List<TableBodyCell> recordDataCells = new List<TableBodyCell>();
                    foreach (TableHeadCellKey temp in headerParameters)
                    {
                        TableBodyCell rcd = new TableBodyCell(TableBodyCell._tagDataType._DT_TEXT, "");
                        recordDataCells.Add(rcd);
                    }
                    TableBodyRow row = new TableBodyRow(recordDataCells);
                    rowsList.Add(row);
                }
            }

            return rowsList;
        }
    }

}
