/*
 * Holds the complete load-calculation data set in memory: a data dictionary, material table,
 * wall-template dictionary, room-parameter template table, key-room table, zone table and project,
 * each built with this object as its owner, plus an integer ID counter and an ID-to-object map.
 * The constructor builds the tables in a fixed order, gives the project the first ID and then
 * loads the default wall templates. LoadXMLFile resets the counter and map, then reads a DataBase
 * XML document section by section into those same objects, ending with the project, its weather
 * data and its nested buildings, floors and rooms. The static StrToDblArr helpers turn
 * comma-separated number lists into double arrays.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;

namespace WelviVio.HCLoad.XmlData
{
    public class DataBase
    {
        /// <summary>
        /// Length of the zero-filled array StrToDblArr returns for a null or empty string; it is
        /// the same count as the T0 to T23 values read for each TimeAssign.
        /// </summary>
        private const int nTimeCount = 24;
        /// <summary>
        /// Default format numbers, kept only until LoadXMLFile overwrites them from the DataVer and
        /// ver attributes of the root element.
        /// </summary>
        private int nDataVer = 3;
        private int nver = 5;

        /// <summary>
        /// Last ID handed out by AddCurrID. It starts at 0, so the first call returns 1, and
        /// LoadXMLFile sets it back to 0 before reading a file.
        /// </summary>
        private int nCurrID = 0;
        /// <summary>
        /// Maps an ID to its object. In this class only the project is ever added: once by the
        /// constructor, and once by each LoadXMLFile. LoadXMLFile first replaces the map with a new
        /// empty one, so references to the old map held elsewhere no longer see later additions.
        /// </summary>
        public Hashtable hCurrIDList; //所有ID列表
        private DataDict dataDict; //数据词典表 包括4个子表
        private MaterialTable materialTable; //材料表
        private WallDataTemplDict wallDataTemplDict; //围护结构构造模板 包括2个子表
        private RoomParamTemplTable roomParamTemplTable; //房间围护结构设置模板
        private KeyRoomTable keyRoomTable; //标准层设置模板
        private SysZoneTable sysZoneTable; //空调分区表
        private Project project;//工程建筑工作表

        /// <summary>
        /// The order matters. AddProject runs last among the builders, so the project takes ID 1
        /// from a counter still at 0. LoadDefaultWallTempls can only run once wallDataTemplDict
        /// exists. If any builder fails, construction is aborted with a wrapped exception.
        /// </summary>
        public DataBase()
        {
            hCurrIDList = new Hashtable();
            AddDataDict();
            AddMaterialTable();
            AddWallDataTemplDict();
            AddRoomParamTemplTable();
            AddKeyRoomTable();
            AddSysZoneTable();
            AddProject();

            wallDataTemplDict.LoadDefaultWallTempls(); 
        }

        public int CurrID
        {
            // Setting the counter directly changes what AddCurrID returns next: after CurrID = 10,
            // the next call yields 11.
            set { nCurrID = value; }
            get { return nCurrID; }
        }

        public int AddCurrID()
        {
            // Increments before returning, so each call yields a value one above the previous one;
            // with the counter at 4 it becomes 5 and 5 is returned.
            nCurrID++;
            return nCurrID; //返回当前ID
        }

        /// <summary>
        /// DataVer and ver are plain stored values. Apart from these setters, only LoadXMLFile
        /// changes them, reading them from the root element.
        /// </summary>
        public int DataVer
        {
            set { nDataVer = value; }
            get { return nDataVer; }
        }

        public int ver
        {
            set { nver = value; }
            get { return nver; }
        }

        //数据词典表 包括4个子表
        public DataDict DataDict
        {
            get { return dataDict; }
        }

        /// <summary>
        /// Each Add method builds one table with this object as owner. A failure is rethrown as a
        /// plain Exception whose message is the full text of the original, including its type and
        /// stack trace. Callers can therefore no longer catch it by its original type.
        /// </summary>
        private void AddDataDict()
        {
            try
            {
                dataDict = new DataDict(this);
            }
            catch (Exception err)
            {
                throw new Exception(err.ToString());
            }
        }

        //材料表
        public MaterialTable MaterialTable
        {
            get { return materialTable; }
        }

        private void AddMaterialTable()
        {
            try
            {
                materialTable = new MaterialTable(this);
            }
            catch (Exception err)
            {
                throw new Exception(err.ToString());
            }
        }

        //围护结构构造模板 包括2个子表
        public WallDataTemplDict WallDataTemplDict
        {
            get { return wallDataTemplDict; }
        }

        private void AddWallDataTemplDict()
        {
            try
            {
                wallDataTemplDict = new WallDataTemplDict(this);
            }
            catch (Exception err)
            {
                throw new Exception(err.ToString());
            }
        }

        //房间围护结构设置模板
        public RoomParamTemplTable RoomParamTemplTable
        {
            get { return roomParamTemplTable; }
        }

        private void AddRoomParamTemplTable()
        {
            try
            {
                roomParamTemplTable = new RoomParamTemplTable(this);
            }
            catch (Exception err)
            {
                throw new Exception(err.ToString());
            }
        }

        //标准层设置模板
        public KeyRoomTable KeyRoomTable
        {
            get { return keyRoomTable; }
        }

        private void AddKeyRoomTable()
        {
            try
            {
                keyRoomTable = new KeyRoomTable(this);
            }
            catch (Exception err)
            {
                throw new Exception(err.ToString());
            }
        }

        //空调分区表
        public SysZoneTable SysZoneTable
        {
            get { return sysZoneTable; }
        }

        private void AddSysZoneTable()
        {
            try
            {
                sysZoneTable = new SysZoneTable(this);
            }
            catch (Exception err)
            {
                throw new Exception(err.ToString());
            }
        }

        //工程建筑工作表
        public Project Project
        {
            get { return project; }
        }

        private void AddProject()
        {
            try
            {
                // The project is created and registered here, so it is in hCurrIDList under its ID
                // from the start. Hashtable.Add throws if that ID is already a key, and that
                // exception is wrapped like the others.
                project = new Project(this);
                project.ID = AddCurrID();
                hCurrIDList.Add(project.ID, project);
            }
            catch (Exception err)
            {
                throw new Exception(err.ToString());
            }
        }


        /// <summary>
        /// Returns false without touching any data when the file does not exist. It also returns
        /// false when the root has no Project element, but by then the dictionary, material,
        /// template, key-room and zone sections are already loaded. Any other problem, such as a
        /// missing root, a missing required attribute or an unparsable number, surfaces as a
        /// wrapped Exception, and whatever was loaded before it stays in place.
        /// </summary>
        public bool LoadXMLFile(string XMLFilePath)
        {
            try
            {
                if (!File.Exists(XMLFilePath))
                    return false;

                // The counter and map are reset before parsing. IDs then come from the file, and
                // only the project and weather data IDs raise the counter further down.
                nCurrID = 0; //当前ID，每看到一个ID就计
                hCurrIDList = new Hashtable();

                XmlDocument mydoc = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities referenced by
                // the file.
                mydoc.XmlResolver = null;
                mydoc.Load(XMLFilePath);

                XmlNode n1 = null, n2 = null, n3 = null;
                XmlNodeList n1L = null;
                XmlElement element = null;
                XmlNode xmlNode = null;
                XmlNodeList xn = null;
                XmlElement xe = null;
                XmlNode xmlNode2 = null;
                XmlNodeList xn2 = null;
                XmlElement xe2 = null;

                // The root element must be named DataBase. If it is absent, n1 is null, the cast
                // gives null and the GetAttribute call below throws.
                n1 = mydoc.SelectSingleNode("DataBase");
                element = (XmlElement)n1;
                // GetAttribute returns an empty string for a missing attribute, and int.Parse
                // rejects that. So DataVer, ver and every numeric attribute read below must be
                // present. Numbers are parsed with the current culture's format.
                DataVer = int.Parse(element.GetAttribute("DataVer"));
                ver = int.Parse(element.GetAttribute("ver"));

                // DataDict itself is required, because its lookup result is used without a check;
                // only a missing RoomParam list under it is skipped.
                n3 = n1.SelectSingleNode("DataDict").SelectSingleNode("RoomParam");
                if (n3 != null)
                {
                    // Every child node is cast to XmlElement, so the list must contain only
                    // elements; an XML comment among them would make the cast throw.
                    n1L = n3.ChildNodes;
                    foreach (XmlNode xn1 in n1L)
                    {
                        element = (XmlElement)xn1;
                        // Each entry is built with the RoomParams collection as its owner, filled
                        // completely, and only then handed to LoadRoomParam.
                        RoomParam rp = new RoomParam(this.DataDict.RoomParams);
                        rp.ID = int.Parse(element.GetAttribute("ID"));
                        rp.SufferId = int.Parse(element.GetAttribute("SufferId"));
                        rp.RoomParamId = int.Parse(element.GetAttribute("RoomParamId"));
                        rp.EquipmentUnit = int.Parse(element.GetAttribute("EquipmentUnit"));
                        rp.LightUnit = int.Parse(element.GetAttribute("LightUnit"));
                        rp.PeopleUnit = int.Parse(element.GetAttribute("PeopleUnit"));
                        rp.FreshAirUnit = int.Parse(element.GetAttribute("FreshAirUnit"));
                        rp.RfhType = int.Parse(element.GetAttribute("RfhType"));

                        rp.Name = element.GetAttribute("Name");
                        rp.LaoDongQd = element.GetAttribute("LaoDongQd");
                        // Only the exact text "0" gives false; "1", "false" and a missing
                        // attribute (empty string) all give true.
                        if (element.GetAttribute("IsInsideRoom") == "0")
                            rp.IsInsideRoom = false;
                        else
                            rp.IsInsideRoom = true;
                        rp.EquipmentPreArea = double.Parse(element.GetAttribute("EquipmentPreArea"));
                        rp.LightingPerArea = double.Parse(element.GetAttribute("LightingPerArea"));
                        rp.PeoplePerArea = double.Parse(element.GetAttribute("PeoplePerArea"));
                        rp.FreshAirPerArea = double.Parse(element.GetAttribute("FreshAirPerArea"));
                        rp.DjSnSjWd = double.Parse(element.GetAttribute("DjSnSjWd"));
                        rp.DjSNSjXdSd = double.Parse(element.GetAttribute("DjSNSjXdSd"));
                        rp.XjSnSjWd = double.Parse(element.GetAttribute("XjSnSjWd"));
                        rp.XjSnSjXdSd = double.Parse(element.GetAttribute("XjSnSjXdSd"));
                        rp.RenYuanMd = double.Parse(element.GetAttribute("RenYuanMd"));
                        rp.ZhaoMingBz = double.Parse(element.GetAttribute("ZhaoMingBz"));
                        rp.SheBeiBz = double.Parse(element.GetAttribute("SheBeiBz"));
                        rp.XingFengL = double.Parse(element.GetAttribute("XingFengL"));
                        rp.ZaoYin = double.Parse(element.GetAttribute("ZaoYin"));
                        rp.ZongLengZb = double.Parse(element.GetAttribute("ZongLengZb"));
                        rp.ZongReZb = double.Parse(element.GetAttribute("ZongReZb"));

                        rp.WeiHuLengZb = double.Parse(element.GetAttribute("WeiHuLengZb"));
                        rp.RenYuanLengZb = double.Parse(element.GetAttribute("RenYuanLengZb"));
                        rp.XingFengLengZb = double.Parse(element.GetAttribute("XingFengLengZb"));
                        rp.OtherLengZb = double.Parse(element.GetAttribute("OtherLengZb"));
                        rp.WeiHuReZb = double.Parse(element.GetAttribute("WeiHuReZb"));
                        rp.RenYuanReZb = double.Parse(element.GetAttribute("RenYuanReZb"));
                        rp.XingFengReZb = double.Parse(element.GetAttribute("XingFengReZb"));
                        DataDict.RoomParams.LoadRoomParam(rp);
                    }
                }

                n3 = n1.SelectSingleNode("DataDict").SelectSingleNode("TimeAssign");
                if (n3 != null)
                {
                    n1L = n3.ChildNodes;
                    foreach (XmlNode xn1 in n1L)
                    {
                        element = (XmlElement)xn1;
                        // Each TimeAssign element must carry all 24 values, T0 through T23, stored
                        // one per property.
                        TimeAssign rp = new TimeAssign(this.DataDict.TimeAssigns);
                        rp.ID = int.Parse(element.GetAttribute("ID"));
                        rp.Name = element.GetAttribute("Name");
                        rp.T0 = double.Parse(element.GetAttribute("T0"));
                        rp.T1 = double.Parse(element.GetAttribute("T1"));
                        rp.T2 = double.Parse(element.GetAttribute("T2"));
                        rp.T3 = double.Parse(element.GetAttribute("T3"));
                        rp.T4 = double.Parse(element.GetAttribute("T4"));
                        rp.T5 = double.Parse(element.GetAttribute("T5"));
                        rp.T6 = double.Parse(element.GetAttribute("T6"));
                        rp.T7 = double.Parse(element.GetAttribute("T7"));
                        rp.T8 = double.Parse(element.GetAttribute("T8"));
                        rp.T9 = double.Parse(element.GetAttribute("T9"));
                        rp.T10 = double.Parse(element.GetAttribute("T10"));
                        rp.T11 = double.Parse(element.GetAttribute("T11"));
                        rp.T12 = double.Parse(element.GetAttribute("T12"));
                        rp.T13 = double.Parse(element.GetAttribute("T13"));
                        rp.T14 = double.Parse(element.GetAttribute("T14"));
                        rp.T15 = double.Parse(element.GetAttribute("T15"));
                        rp.T16 = double.Parse(element.GetAttribute("T16"));
                        rp.T17 = double.Parse(element.GetAttribute("T17"));
                        rp.T18 = double.Parse(element.GetAttribute("T18"));
                        rp.T19 = double.Parse(element.GetAttribute("T19"));
                        rp.T20 = double.Parse(element.GetAttribute("T20"));
                        rp.T21 = double.Parse(element.GetAttribute("T21"));
                        rp.T22 = double.Parse(element.GetAttribute("T22"));
                        rp.T23 = double.Parse(element.GetAttribute("T23"));
                        DataDict.TimeAssigns.LoadTimeAssign(rp);
                    }
                }

                // Materials are read the same way. MaterialTable is optional, and when it is
                // absent nothing is loaded into the table here.
                n3 = n1.SelectSingleNode("MaterialTable");
                if (n3 != null)
                {
                    n1L = n3.ChildNodes;
                    foreach (XmlNode xn1 in n1L)
                    {
                        element = (XmlElement)xn1;
                        Material mat = new Material(this.MaterialTable);
                        mat.ID = int.Parse(element.GetAttribute("ID"));
                        mat.MaterialID = int.Parse(element.GetAttribute("MaterialID"));
                        mat.Name = element.GetAttribute("Name");
                        mat.materialDescription = element.GetAttribute("materialDescription");
                        mat.SufferId = int.Parse(element.GetAttribute("SufferId"));
                        mat.Gmd = double.Parse(element.GetAttribute("Gmd"));
                        mat.DrXs = double.Parse(element.GetAttribute("DrXs"));
                        mat.Brr = double.Parse(element.GetAttribute("Brr"));
                        this.MaterialTable.LoadMaterial(mat);
                    }
                }

                n3 = n1.SelectSingleNode("WallDataTemplDict");
                if (n3 != null)
                {
                    //围护结构构造类型表
                    n1L = n3.SelectNodes("WhTempl");
                    // SelectNodes picks only WhTempl children. DefaultWallTempl elements in the
                    // same parent are skipped here and read in the next section.
                    foreach (XmlNode item in n1L)
                    {
                        element = (XmlElement)item;
                        WhTempl whTempl = new WhTempl(this.WallDataTemplDict);
                        whTempl.ID = int.Parse(element.GetAttribute("ID"));
                        whTempl.WhId = int.Parse(element.GetAttribute("WhId"));
                        whTempl.Name = element.GetAttribute("Name");
                        whTempl.Description = element.GetAttribute("Description");
                        whTempl.WhType = element.GetAttribute("WhType");
                        whTempl.SufferId = int.Parse(element.GetAttribute("SufferId"));
                        whTempl.AutoCalDjCrXs = int.Parse(element.GetAttribute("AutoCalDjCrXs"));

                        //材料层表
                        xn = item.SelectNodes("Material");
                        // Material layers and wall parts are attached in document order before
                        // LoadWhTempl, so the template is complete when it reaches the dictionary.
                        foreach (XmlNode xn1 in xn)
                        {
                            xe = (XmlElement)xn1;
                            WhTemplMaterial whTemplMaterial = new WhTemplMaterial(whTempl);
                            whTemplMaterial.Thick = double.Parse(xe.GetAttribute("Thick"));
                            whTemplMaterial.DrXsXz = double.Parse(xe.GetAttribute("DrXsXz"));
                            whTemplMaterial.MaterialID = int.Parse(xe.GetAttribute("MaterialID"));
                            whTempl.AddWhTemplMaterial(whTemplMaterial);
                        }

                        //墙体构造部分组成
                        xn = item.SelectNodes("WallPart");
                        foreach (XmlNode xn1 in xn)
                        {
                            xe = (XmlElement)xn1;
                            WallPart wallPart = new WallPart(whTempl);
                            // PartPer and PartID must be whole numbers; a decimal value in the
                            // file fails int.Parse.
                            wallPart.PartPer = int.Parse(xe.GetAttribute("PartPer"));
                            wallPart.PartID = int.Parse(xe.GetAttribute("PartID"));
                            whTempl.AddWallPart(wallPart);
                        }
                        this.WallDataTemplDict.LoadWhTempl(whTempl);
                    }
                }

                //默认墙体构造类型表
                this.WallDataTemplDict.ClearDefaultWallTempl();
                // The file's DefaultWallTempl entries are loaded after the default list has been
                // cleared. Unlike the section above, WallDataTemplDict is required here: without
                // it n3 is null and SelectNodes throws, after the clear has already run.
                n3 = n1.SelectSingleNode("WallDataTemplDict");
                xn = n3.SelectNodes("DefaultWallTempl");
                foreach (XmlNode item in xn)
                {
                    element = (XmlElement)item;
                    DefaultWallTempl defaultWallTempl = new DefaultWallTempl(this.WallDataTemplDict);
                    defaultWallTempl.Name = element.GetAttribute("Name");
                    defaultWallTempl.ID = int.Parse(element.GetAttribute("ID"));
                    this.WallDataTemplDict.LoadDefaultWallTempl(defaultWallTempl);
                }

                n3 = n1.SelectSingleNode("RoomParamTemplTable");
                if (n3 != null)
                {
                    n1L = n3.ChildNodes;
                    foreach (XmlNode xn1 in n1L)
                    {
                        element = (XmlElement)xn1;
                        RoomInterParam roomInterParam = new RoomInterParam(this.RoomParamTemplTable);
                        roomInterParam.ID = int.Parse(element.GetAttribute("ID"));
                        roomInterParam.Name = element.GetAttribute("Name");
                        roomInterParam.RoomParamID = int.Parse(element.GetAttribute("RoomParamID"));
                        this.RoomParamTemplTable.LoadRoomInterParam(roomInterParam);
                    }
                }

                n3 = n1.SelectSingleNode("KeyRoomTable");
                if (n3 != null)
                {
                    n1L = n3.ChildNodes;
                    foreach (XmlNode xn1 in n1L)
                    {
                        element = (XmlElement)xn1;
                        KeyRoom keyRoom = new KeyRoom(this.KeyRoomTable);
                        keyRoom.ID = int.Parse(element.GetAttribute("ID"));
                        keyRoom.Name = element.GetAttribute("Name");
                        keyRoom.KeyRoomID = int.Parse(element.GetAttribute("KeyRoomID"));
                        this.KeyRoomTable.LoadKeyRoom(keyRoom);
                    }
                }

                n3 = n1.SelectSingleNode("SysZoneTable");
                if (n3 != null)
                {
                    n1L = n3.ChildNodes;
                    foreach (XmlNode xn1 in n1L)
                    {
                        element = (XmlElement)xn1;
                        SysZone sysZone = new SysZone(this.SysZoneTable);
                        sysZone.ID = int.Parse(element.GetAttribute("ID"));
                        sysZone.Name = element.GetAttribute("Name");
                        sysZone.Description = element.GetAttribute("Description");
                        sysZone.GuidString = element.GetAttribute("GuidString");
                        sysZone.StyleName = element.GetAttribute("StyleName");
                        // The three load arrays come from comma-separated attributes through
                        // StrToDblArr. An empty or missing attribute yields 24 zeros, while
                        // "1,2,3" yields a three-element array that is not padded to 24.
                        sysZone.ZsLfhXr = StrToDblArr(element.GetAttribute("ZsLfhXr"));
                        sysZone.ZsLfhQr = StrToDblArr(element.GetAttribute("ZsLfhQr"));
                        sysZone.ZsSfh = StrToDblArr(element.GetAttribute("ZsSfh"));
                        sysZone.DjRfhXr = double.Parse(element.GetAttribute("DjRfhXr"));
                        sysZone.DjRfhQr = double.Parse(element.GetAttribute("DjRfhQr"));
                        sysZone.DjSfh = double.Parse(element.GetAttribute("DjSfh"));
                        this.SysZoneTable.LoadSysZone(sysZone);
                    }
                }
                
                // The Project element is required; without it the method returns false even though
                // the sections above are already loaded.
                n2 = n1.SelectSingleNode("Project");
                if (n2 == null)
                    return false;
                element = (XmlElement)n2;
                // Fills the same Project object the constructor created rather than a new one, so
                // existing references to it stay valid.
                project.ID = int.Parse(element.GetAttribute("ID"));
                // The counter is 0 here, so any positive project ID moves it one past that ID: ID
                // 7 sets it to 8, and the next AddCurrID returns 9. An ID of 0 or below leaves it
                // at 0.
                if (nCurrID < project.ID)
                    nCurrID = project.ID + 1;
                // The map was emptied at the start of the load, so this Add cannot hit a duplicate
                // key.
                hCurrIDList.Add(project.ID, project);
                project.LfhUnit = int.Parse(element.GetAttribute("LfhUnit"));
                project.SfhUnit = int.Parse(element.GetAttribute("SfhUnit"));
                project.SfhXzXs = int.Parse(element.GetAttribute("SfhXzXs"));
                project.RfhUnit = int.Parse(element.GetAttribute("RfhUnit"));
                project.CalType = int.Parse(element.GetAttribute("CalType"));
                project.Name = element.GetAttribute("Name");
                project.Description = element.GetAttribute("Description");
                project.GuidString = element.GetAttribute("GuidString");
                project.projectNum = element.GetAttribute("projectNum");
                project.BuilderUnit = element.GetAttribute("BuilderUnit");
                project.CalPeople = element.GetAttribute("CalPeople");
                project.CheckPeople = element.GetAttribute("CheckPeople");
                project.RedactPeople = element.GetAttribute("RedactPeople");
                project.ProjectTime = element.GetAttribute("ProjectTime");

                project.ZsLfhXr = StrToDblArr(element.GetAttribute("ZsLfhXr"));
                project.ZsLfhQr = StrToDblArr(element.GetAttribute("ZsLfhQr"));
                project.ZsSfh = StrToDblArr(element.GetAttribute("ZsSfh"));
                project.DjRfhXr = double.Parse(element.GetAttribute("DjRfhXr"));
                project.DjRfhQr = double.Parse(element.GetAttribute("DjRfhQr"));
                project.DjSfh = double.Parse(element.GetAttribute("DjSfh"));
                project.LfhXzXs = double.Parse(element.GetAttribute("LfhXzXs"));
                project.RfhXzXs = double.Parse(element.GetAttribute("RfhXzXs"));

                // WeatherData must exist under Project; if it does not, the cast yields null and
                // GetAttribute throws.
                element = (XmlElement)n2.SelectSingleNode("WeatherData");
                project.WeatherData.ID = int.Parse(element.GetAttribute("ID"));
                // The weather ID can only raise the counter. With project ID 7 the counter is 8,
                // so weather ID 12 makes it 13, while weather ID 5 leaves it at 8. The weather
                // data is not added to hCurrIDList.
                if (nCurrID < project.WeatherData.ID)
                    nCurrID = project.WeatherData.ID + 1;
                project.WeatherData.DataVersion = int.Parse(element.GetAttribute("DataVersion"));
                project.WeatherData.CityId = int.Parse(element.GetAttribute("CityId"));
                project.WeatherData.XjKtDqTmdDj = int.Parse(element.GetAttribute("XjKtDqTmdDj"));
                project.WeatherData.District = int.Parse(element.GetAttribute("District"));

                project.WeatherData.City = element.GetAttribute("City");
                project.WeatherData.Province = element.GetAttribute("Province");
                project.WeatherData.Country = element.GetAttribute("Country");
                project.WeatherData.Jd = double.Parse(element.GetAttribute("Jd"));
                project.WeatherData.Wd = double.Parse(element.GetAttribute("Wd"));
                project.WeatherData.XjDqy = double.Parse(element.GetAttribute("XjDqy"));
                project.WeatherData.XjKtSwGqWd = double.Parse(element.GetAttribute("XjKtSwGqWd"));
                project.WeatherData.XjKtSwSqWd = double.Parse(element.GetAttribute("XjKtSwSqWd"));
                project.WeatherData.XjKtRpjQw = double.Parse(element.GetAttribute("XjKtRpjQw"));
                project.WeatherData.XjJsRjc = double.Parse(element.GetAttribute("XjJsRjc"));

                project.WeatherData.XjSwPjFs = double.Parse(element.GetAttribute("XjSwPjFs"));
                project.WeatherData.ZryPjXdSd = double.Parse(element.GetAttribute("ZryPjXdSd"));
                project.WeatherData.DjDqy = double.Parse(element.GetAttribute("DjDqy"));
                project.WeatherData.DjKtSwGqWd = double.Parse(element.GetAttribute("DjKtSwGqWd"));
                project.WeatherData.DjCnSwGqWd = double.Parse(element.GetAttribute("DjCnSwGqWd"));
                project.WeatherData.DjSwPjFs = double.Parse(element.GetAttribute("DjSwPjFs"));
                project.WeatherData.ZlyPjXdSd = double.Parse(element.GetAttribute("ZlyPjXdSd"));
                // Eight required direction values, one per compass point from N round to NW.
                project.WeatherData.N = double.Parse(element.GetAttribute("N"));
                project.WeatherData.NE = double.Parse(element.GetAttribute("NE"));
                project.WeatherData.E = double.Parse(element.GetAttribute("E"));
                project.WeatherData.SE = double.Parse(element.GetAttribute("SE"));
                project.WeatherData.S = double.Parse(element.GetAttribute("S"));
                project.WeatherData.SW = double.Parse(element.GetAttribute("SW"));
                project.WeatherData.W = double.Parse(element.GetAttribute("W"));
                project.WeatherData.NW = double.Parse(element.GetAttribute("NW"));

                project.WeatherData.DbmPjWd = double.Parse(element.GetAttribute("DbmPjWd"));
                project.WeatherData.DbmZryPjWd = double.Parse(element.GetAttribute("DbmZryPjWd"));
                project.WeatherData.DbmZlyPjWd = double.Parse(element.GetAttribute("DbmZlyPjWd"));

                //建筑物表
                project.BuildingCollect.ClearBuilding();
                // Buildings are cleared before reading, so the file's buildings replace the
                // previous ones, and none remain when BuildingCollect is absent. Building and
                // floor IDs are stored as read and never change nCurrID or hCurrIDList.
                n3 = n2.SelectSingleNode("BuildingCollect");
                if (n3 != null)
                {
                    n1L = n3.ChildNodes;
                    foreach (XmlNode xn1 in n1L)
                    {
                        element = (XmlElement)xn1;
                        // Each building is filled completely, including its nested collections,
                        // before LoadBuilding adds it to the project.
                        Building building = new Building(project.BuildingCollect);
                        building.ID = int.Parse(element.GetAttribute("ID"));
                        building.StartFloorNum = int.Parse(element.GetAttribute("StartFloorNum"));
                        building.EndFloorNum = int.Parse(element.GetAttribute("EndFloorNum"));
                        building.Name = element.GetAttribute("Name");
                        building.Description = element.GetAttribute("Description");
                        building.GuidString = element.GetAttribute("GuidString");
                        building.ZsLfhXr = StrToDblArr(element.GetAttribute("ZsLfhXr"));
                        building.ZsLfhQr = StrToDblArr(element.GetAttribute("ZsLfhQr"));
                        building.ZsSfh = StrToDblArr(element.GetAttribute("ZsSfh"));
                        building.DjRfhXr = double.Parse(element.GetAttribute("DjRfhXr"));
                        building.DjRfhQr = double.Parse(element.GetAttribute("DjRfhQr"));
                        building.DjSfh = double.Parse(element.GetAttribute("DjSfh"));
                        building.BuildingStartElevation = double.Parse(element.GetAttribute("BuildingStartElevation"));
                        building.BuildingVolume = double.Parse(element.GetAttribute("BuildingVolume"));
                        building.SjWd = double.Parse(element.GetAttribute("SjWd"));
                        building.FyXsCf = double.Parse(element.GetAttribute("FyXsCf"));
                        building.RyXsCr = double.Parse(element.GetAttribute("RyXsCr"));
                        building.WhJgWbmXsXs = double.Parse(element.GetAttribute("WhJgWbmXsXs"));
                        building.WqWbmXsXS = double.Parse(element.GetAttribute("WqWbmXsXS"));
                        building.XjWhJgWbmHrXs = double.Parse(element.GetAttribute("XjWhJgWbmHrXs"));
                        building.DjWhJgWbmHrXs = double.Parse(element.GetAttribute("DjWhJgWbmHrXs"));
                        building.WhJgNbmHrXs = double.Parse(element.GetAttribute("WhJgNbmHrXs"));
                        building.DjWhJgFlFjXs = double.Parse(element.GetAttribute("DjWhJgFlFjXs"));
                        
                        //资源表
                        xmlNode = element.SelectSingleNode("DefaultWallCollect");
                        // DefaultWall entries are added straight into the new building's own
                        // collection, with no clearing step.
                        if (xmlNode != null)
                        {
                            xn = xmlNode.ChildNodes;
                            foreach (XmlNode xn1L2 in xn)
                            {
                                xe = (XmlElement)xn1L2;
                                DefaultWall defaultWall = new DefaultWall(building.DefaultWallCollect);
                                defaultWall.WallId = int.Parse(xe.GetAttribute("WallId"));
                                defaultWall.WallType = xe.GetAttribute("WallType");
                                building.DefaultWallCollect.AddDefaultWall(defaultWall);
                            }
                        }

                        //标准层表
                        xmlNode = element.SelectSingleNode("KeyFloorTable");
                        if (xmlNode != null)
                        {
                            xn = xmlNode.ChildNodes;
                            foreach (XmlNode xn1L2 in xn)
                            {
                                xe = (XmlElement)xn1L2;
                                KeyFloorTable keyFloorTable = new KeyFloorTable(building.KeyFloorTables);

                                keyFloorTable.ID = int.Parse(xe.GetAttribute("ID"));
                                keyFloorTable.KeyFloorID = int.Parse(xe.GetAttribute("KeyFloorID"));
                                keyFloorTable.Name = xe.GetAttribute("Name");
                                building.KeyFloorTables.LoadKeyFloorTable(keyFloorTable);
                            }
                        }

                        //进行方向修正
                        building.OrientationFixs.Clear();
                        // The orientation list is cleared first, so only the file's entries
                        // remain; it stays empty when the OrientationFix element is missing.
                        xmlNode = element.SelectSingleNode("OrientationFix");
                        if (xmlNode != null)
                        {
                            xn = xmlNode.ChildNodes;
                            foreach (XmlNode xn1L2 in xn)
                            {
                                xe = (XmlElement)xn1L2;
                                OrientationFix orientationFix = new OrientationFix(building.OrientationFixs);
                                orientationFix.Direction = xe.GetAttribute("Direction");
                                orientationFix.FwjXz = double.Parse(xe.GetAttribute("FwjXz"));
                                building.OrientationFixs.AddOrientationFix(orientationFix);
                            }
                        }

                        //楼层表
                        building.FloorCollect.ClearFloor();
                        // As with orientation fixes, the floor list is emptied first and stays
                        // empty when FloorCollect is absent.
                        xmlNode = element.SelectSingleNode("FloorCollect");
                        if (xmlNode != null)
                        {
                            xn = xmlNode.ChildNodes;
                            foreach (XmlNode xn1L2 in xn)
                            {
                                xe = (XmlElement)xn1L2;
                                Floor floor = new Floor(building.FloorCollect);
                                // FloorClass and FloorNum must be whole numbers. Name, Description
                                // and GuidString are taken as text and may be empty.
                                floor.FloorClass = int.Parse(xe.GetAttribute("FloorClass"));
                                floor.ID = int.Parse(xe.GetAttribute("ID"));
                                floor.FloorNum = int.Parse(xe.GetAttribute("FloorNum"));
                                floor.Name = xe.GetAttribute("Name");
                                floor.Description = xe.GetAttribute("Description");
                                floor.GuidString = xe.GetAttribute("GuidString");
                                floor.ZsLfhXr = StrToDblArr(xe.GetAttribute("ZsLfhXr"));
                                floor.ZsLfhQr = StrToDblArr(xe.GetAttribute("ZsLfhQr"));
                                floor.DjRfhXr = double.Parse(xe.GetAttribute("DjRfhXr"));
                                floor.DjRfhQr = double.Parse(xe.GetAttribute("DjRfhQr"));
                                floor.DjSfh = double.Parse(xe.GetAttribute("DjSfh"));
                                floor.FloorHeight = double.Parse(xe.GetAttribute("FloorHeight"));
                                floor.WindowHeight = double.Parse(xe.GetAttribute("WindowHeight"));

                                //房间表
                                xmlNode2 = xe.SelectSingleNode("RoomCollect");
                                if (xmlNode2 != null)
                                {
                                    // The room collection is created on demand, only when the
                                    // floor has a RoomCollect element and none exists yet. Floors
                                    // without that element are left as the Floor constructor made
                                    // them.
                                    if (floor.RoomCollect == null)
                                        floor.AddRoomCollect();
                                    xn2 = xmlNode2.ChildNodes;
                                    foreach (XmlNode xn1L3 in xn2)
                                    {
                                        xe2 = (XmlElement)xn1L3;
                                        Room room = new Room(floor.RoomCollect);
                                        // Room reads its own attributes from the element through
                                        // DoPropExchange. A room for which it returns false is
                                        // left out of the floor without any error.
                                        if (room.DoPropExchange(xe2, true))
                                            floor.RoomCollect.LoadRoom(room);
                                    }
                                }
                                // The floor is added after its rooms, and the building after its
                                // floors, so each parent is complete when it is registered.
                                building.FloorCollect.LoadFloor(floor);
                            }
                        }
                        project.BuildingCollect.LoadBuilding(building);
                    }
                }
                
                // Reaching here means every section was read; true is the only result that reports
                // a finished load.
                return true;
            }
            catch (Exception err)
            {
                // Rethrown as a plain Exception carrying the original's full text; sections parsed
                // before the failure stay in the tables.
                throw new Exception(err.ToString());
            }
        }

        /// <summary>
        /// Converts each string to a double, and an empty string leaves 0.0 at its index. When
        /// nothing was parsed, a one-element input returns null while longer inputs return all
        /// zeros. For example, ["1.5","","2"] gives [1.5, 0, 2], [""] gives null, and ["",""] gives
        /// [0, 0]. Strings of spaces are not treated as empty and fail double.Parse.
        /// </summary>
        public static double[] StrArrToDblArr(string[] asTmp)
        {
            try
            {
                // Set once any element parses; this is what separates an all-empty input from real
                // data.
                bool bTmp = false;
                double[] adTmp = new double[asTmp.Length];
                for (int j = 0; j < asTmp.Length; j++)
                {
                    if (asTmp[j] != "")
                    {
                        adTmp[j] = double.Parse(asTmp[j]);
                        bTmp = true;
                    }
                }
                if (!bTmp)
                {
                    if (adTmp.Length == 1)
                    {
                        adTmp = null;
                        return null;
                    }
                }
                return adTmp;
            }
            catch (Exception err)
            {
                throw new Exception(err.ToString());
            }
        }

        /// <summary>
        /// A null or empty string yields a new 24-element zero array, never null. Otherwise the
        /// string is split and passed on, so the length follows the data: "1,2,3" gives three
        /// values and "1,2," gives [1, 2, 0].
        /// </summary>
        public static double[] StrToDblArr(string sTmp, char cSplit)
        {
            try
            {
                string[] asTmp;
                if (sTmp == null || sTmp == "")
                    return new double[nTimeCount];
                asTmp = sTmp.Split(cSplit);
                return StrArrToDblArr(asTmp);
            }
            catch (Exception err)
            {
                throw new Exception(err.ToString());
            }
        }

        public static double[] StrToDblArr(string sTmp)
        {
            try
            {
                // Comma is the separator for every array attribute LoadXMLFile reads, since all of
                // those reads go through this overload.
                return StrToDblArr(sTmp, ',');
            }
            catch (Exception err)
            {
                throw new Exception(err.ToString());
            }
        }

    }
}
