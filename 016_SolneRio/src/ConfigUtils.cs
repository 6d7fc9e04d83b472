/*
 * Creates, updates and reads an XML family-library configuration file. The file holds a Revit2012,
 * a Revit2013 and a Revit2014 element, and each one stores a selected library type plus the
 * settings of the local, user and server libraries. CreateFamilyLibXmlFile writes the initial
 * layout, and WriteFamilyLibXmlFile updates one version from a DbData object. The two
 * ReadFamilyLibXmlFile overloads turn one version's settings back into a LocalDbData, UserDbData
 * or ServerDbData. Writing and reading find a version's children by position, so they depend on
 * the child order the create method produces. GetDbConfigFileName separately builds a path to
 * DbConfig.xml.
 */
using System;
using LampUseFactorManager;
using System.Xml;
using System.Windows.Forms;
using SolneRio.DataManager;
using System.Reflection;

namespace SolneRio
{
    public class ConfigUtils
    {
        /// <summary>
        /// Cuts the executing assembly's path at its last separator twice, dropping the file name
        /// and then its folder, then appends Data\DbConfig.xml; for C:\App\bin\Tool.dll the result
        /// is C:\App\Data\DbConfig.xml.
        /// </summary>
        public static string GetDbConfigFileName()
        {
            string location = Assembly.GetExecutingAssembly().Location;
            string location1 = location;
            location = location1.Substring(0, location1.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
            location = location.Substring(0, location.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
            location = location + "\\Data";
            return location + "\\DbConfig.xml";
        }
        /// <summary>
        /// 创建族库配置文件
        /// </summary>
        /// <param name="fileName"></param>
        public static void CreateFamilyLibXmlFile(string fileName)
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                // Save writes the file in the encoding named by this declaration, so the Chinese
                // element and attribute names are stored as gb2312.
                XmlNode head0 = xd.CreateXmlDeclaration("1.0", "gb2312", null);
                xd.AppendChild(head0);
                XmlElement root = xd.CreateElement("", "族库配置", "");

                XmlElement revit2012 = xd.CreateElement("Revit2012");
                XmlElement revit2013 = xd.CreateElement("Revit2013");
                XmlElement revit2014 = xd.CreateElement("Revit2014");

                // Each version element gets four children in this fixed order: selected type at
                // index 0, local library at 1, user library at 2, server library at 3. The write
                // and read methods index ChildNodes by these positions, so reordering here breaks
                // them.
                XmlElement databaseType12 = xd.CreateElement("族库类型");
                // The selection starts as Local; this ToString text is what the second read
                // overload compares against.
                databaseType12.SetAttribute("族库类型", DatabaseType.Local.ToString());

                XmlElement localDb12 = xd.CreateElement("本地族库数据");
                localDb12.SetAttribute("族库路径", "");

                XmlElement userDb12 = xd.CreateElement("用户族库数据");
                userDb12.SetAttribute("族库路径", "");

                XmlElement serverDb12 = xd.CreateElement("服务器族库数据");
                serverDb12.SetAttribute("服务器地址", "");
                serverDb12.SetAttribute("用户名", "");
                serverDb12.SetAttribute("密码", "");

                revit2012.AppendChild(databaseType12);
                revit2012.AppendChild(localDb12);
                revit2012.AppendChild(userDb12);
                revit2012.AppendChild(serverDb12);

                XmlElement databaseType13 = xd.CreateElement("族库类型");
                databaseType13.SetAttribute("族库类型", DatabaseType.Local.ToString());

                XmlElement localDb13 = xd.CreateElement("本地族库数据");
                localDb13.SetAttribute("族库路径", "");

                XmlElement userDb13 = xd.CreateElement("用户族库数据");
                userDb13.SetAttribute("族库路径", "");

                XmlElement serverDb13 = xd.CreateElement("服务器族库数据");
                serverDb13.SetAttribute("服务器地址", "");
                serverDb13.SetAttribute("用户名", "");
                serverDb13.SetAttribute("密码", "");

                revit2013.AppendChild(databaseType13);
                revit2013.AppendChild(localDb13);
                revit2013.AppendChild(userDb13);
                revit2013.AppendChild(serverDb13);

                XmlElement databaseType14 = xd.CreateElement("族库类型");
                databaseType14.SetAttribute("族库类型", DatabaseType.Local.ToString());

                XmlElement localDb14 = xd.CreateElement("本地族库数据");
                localDb14.SetAttribute("族库路径", "");

                XmlElement userDb14 = xd.CreateElement("用户族库数据");
                userDb14.SetAttribute("族库路径", "");

                XmlElement serverDb14 = xd.CreateElement("服务器族库数据");
                serverDb14.SetAttribute("服务器地址", "");
                serverDb14.SetAttribute("用户名", "");
                serverDb14.SetAttribute("密码", "");

                revit2014.AppendChild(databaseType14);
                revit2014.AppendChild(localDb14);
                revit2014.AppendChild(userDb14);
                revit2014.AppendChild(serverDb14);

                root.AppendChild(revit2012);
                root.AppendChild(revit2013);
                root.AppendChild(revit2014);

                xd.AppendChild(root);

                xd.Save(fileName);
            }
            catch (Exception e)
            {
                // Any failure, such as an unwritable path, is shown in a message box and not
                // rethrown, so the method returns normally either way.
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// 写族库配置文件
        /// </summary>
        /// <param name="fileName"></param>
        public static void WriteFamilyLibXmlFile(string fileName, string version, DbData data)
        {
            XmlDocument xd = new XmlDocument();
            xd.Load(fileName);

            XmlNode root = xd.SelectSingleNode("族库配置");
            XmlNode revitNode = null;

            // Compares the trimmed, lowercased element name with "revit" + version, so version
            // must be the bare year, e.g. "2013" matches Revit2013. If several elements match, the
            // last one wins; if none match, revitNode stays null and the indexing below throws.
            foreach (XmlNode xn in root.ChildNodes)
            {
                if (xn.Name.Trim().ToLower().Equals("revit" + version))
                {
                    revitNode = xn;
                }
            }

            XmlNode xndbType = revitNode.ChildNodes[0];
            // The selected type is overwritten whichever subclass data is.
            xndbType.Attributes["族库类型"].Value = data.DatabaseType.ToString();

            // Only the entry matching data's runtime type is updated, and the other library
            // entries keep their stored values; a DbData subclass not tested here changes the
            // selection only.
            if (data is UserDbData)
            {
                XmlNode xnUserDb = revitNode.ChildNodes[2];
                xnUserDb.Attributes["族库路径"].Value = (data as UserDbData).DatabasePath;
            }
            else if (data is ServerDbData)
            {
                XmlNode xnServerDb = revitNode.ChildNodes[3];
                // Address, user name and password come from the ConnectData built in the
                // ServerDbData constructor.
                xnServerDb.Attributes["服务器地址"].Value = (data as ServerDbData).ConnectData.IP;
                xnServerDb.Attributes["用户名"].Value = (data as ServerDbData).ConnectData.UserName;
                xnServerDb.Attributes["密码"].Value = (data as ServerDbData).ConnectData.Password;
            }
            else if (data is LocalDbData)
            {
                XmlNode xnLocalDb = revitNode.ChildNodes[1];
                xnLocalDb.Attributes["族库路径"].Value = (data as LocalDbData).DatabasePath;
            }

            // Saves over the file that was loaded; the loaded declaration keeps the gb2312
            // encoding.
            xd.Save(fileName);
        }

        /// <summary>
        /// 由输入的参数读取族库配置文件
        /// </summary>
        /// <param name="type"></param>
        /// <param name="fileName"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static DbData ReadFamilyLibXmlFile(string type, string fileName, string version)
        {
            XmlDocument xd = new XmlDocument();
            xd.Load(fileName);

            XmlNode root = xd.SelectSingleNode("族库配置");
            XmlNode revitNode = null;

            // Same version lookup as in WriteFamilyLibXmlFile, with the same need for a matching
            // element.
            foreach (XmlNode xn in root.ChildNodes)
            {
                if (xn.Name.Trim().ToLower().Equals("revit" + version))
                {
                    revitNode = xn;
                }
            }

            // The type argument picks the entry to read, and the stored selection at index 0 is
            // ignored. Matching is exact and case-sensitive, so "local" or any other text returns
            // null.
            if (type.Equals("Local"))
            {
                XmlNode local = revitNode.ChildNodes[1];
                return new LocalDbData(local.Attributes["族库路径"].Value);
            }
            if (type.Equals("User"))
            {
                XmlNode user = revitNode.ChildNodes[2];
                return new UserDbData(user.Attributes["族库路径"].Value);
            }
            if (type.Equals("Server"))
            {
                XmlNode server = revitNode.ChildNodes[3];
                ServerDbData serverData = new ServerDbData(server.Attributes["服务器地址"].Value,
                    server.Attributes["用户名"].Value,
                    server.Attributes["密码"].Value);
                return serverData;
            }

            return null;
        }

        /// <summary>
        /// 由族库配置文件的内容直接读取
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static DbData ReadFamilyLibXmlFile(string fileName, string version)
        {
            XmlDocument xd = new XmlDocument();
            xd.Load(fileName);

            XmlNode root = xd.SelectSingleNode("族库配置");
            XmlNode revitNode = null;

            foreach (XmlNode xn in root.ChildNodes)
            {
                if (xn.Name.Trim().ToLower().Equals("revit" + version))
                {
                    revitNode = xn;
                }
            }


            // Here the stored selection decides. The trimmed text is compared with "Local", "User"
            // and "Server", the ToString forms written by the create and write methods; e.g. after
            // a ServerDbData was written, it reads "Server" and returns a ServerDbData. Any other
            // text returns null.
            XmlNode xnDbType = revitNode.ChildNodes[0];
            string dbType = xnDbType.Attributes["族库类型"].Value.Trim();

            if (dbType.Equals("Local"))
            {
                XmlNode local = revitNode.ChildNodes[1];
                return new LocalDbData(local.Attributes["族库路径"].Value);
            }
            if (dbType.Equals("User"))
            {
                XmlNode user = revitNode.ChildNodes[2];
                return new UserDbData(user.Attributes["族库路径"].Value);
            }
            if (dbType.Equals("Server"))
            {
                XmlNode server = revitNode.ChildNodes[3];
                ServerDbData serverData = new ServerDbData(server.Attributes["服务器地址"].Value,
                    server.Attributes["用户名"].Value,
                    server.Attributes["密码"].Value);
                return serverData;
            }

            return null;

        }
    }

    /// <summary>
    /// Base of the three library settings: type is set only in each subclass constructor and
    /// exposed read-only through DatabaseType, which WriteFamilyLibXmlFile stores as text.
    /// </summary>
    public abstract class DbData
    {
        protected DatabaseType type;

        public DatabaseType DatabaseType
        {
            get
            {
                return type;
            }
        }
    }

    public class ServerDbData : DbData
    {
        private ConnectData cData;

        public ConnectData ConnectData
        {
            get { return cData; }
        }

        /// <summary>
        /// Packs the three strings into one ConnectData and fixes the type to Server.
        /// </summary>
        public ServerDbData(string serverIp, string userName, string password)
        {
            cData = new ConnectData(serverIp, userName, password);
            type = DatabaseType.Server;
        }
    }

    public class UserDbData : DbData
    {
        private string path;

        public string DatabasePath
        {
            get { return path; }
        }

        /// <summary>
        /// Keeps the path as given, as read from the 族库路径 attribute of child 2.
        /// </summary>
        public UserDbData(string dbPath)
        {
            path = dbPath;
            type = DatabaseType.User;
        }
    }

    /// <summary>
    /// Same shape as UserDbData but typed Local; the two paths live in separate entries, children 1
    /// and 2, of a version element.
    /// </summary>
    public class LocalDbData : DbData
    {
        private string path;

        public string DatabasePath
        {
            get { return path; }
        }

        public LocalDbData(string dbPath)
        {
            path = dbPath;
            type = DatabaseType.Local;
        }
    }
}
