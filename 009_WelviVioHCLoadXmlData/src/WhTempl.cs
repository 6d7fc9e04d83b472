/*
 * Holds one WhTempl's scalar settings plus two inner Hashtables: wall parts keyed by each part's
 * own PartID, and materials keyed by a counter local to this template. The constructor creates
 * both inner tables, so WallParts and WhTemplMaterials start empty and are not null after
 * construction. Parent links the template to its WallDataTemplDict; materials get a back reference
 * to this template when added, wall parts do not.
 */
using System;
using System.Collections.Generic;

namespace WelviVio.HCLoad.XmlData
{
    public class WhTempl : System.Collections.Hashtable
    {
        private WallDataTemplDict parent;
        private int nID;
        private int nWhId;
        private string sName;
        private string sDescription;
        private string sWhType;
        private int nSufferId;
        private int nAutoCalDjCrXs;
        private System.Collections.Hashtable wallParts;
        private System.Collections.Hashtable whTemplMaterials;
        /// <summary>
        /// Last material key handed out; it starts at 0, so the first material gets key 1.
        /// </summary>
        private int nKeyID;

        public WhTempl(WallDataTemplDict wallDataTemplDict)
        {
            parent = wallDataTemplDict;
            // Both tables are created here rather than lazily, which lets the Add, Remove and Get
            // methods use them without null checks.
            AddWallParts();
            AddWhTemplMaterials();
        }

        /// <summary> 围护类型参数的引用 </summary>
        public WallDataTemplDict Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public int ID
        {
            get { return nID; }
            set { nID = value; }
        }

        public int WhId
        {
            get { return nWhId; }
            set { nWhId = value; }
        }

        public string Name
        {
            get { return sName; }
            set { sName = value; }
        }

        public string Description
        {
            get { return sDescription; }
            set { sDescription = value; }
        }

        public string WhType
        {
            get { return sWhType; }
            set { sWhType = value; }
        }

        public int SufferId
        {
            get { return nSufferId; }
            set { nSufferId = value; }
        }

        public int AutoCalDjCrXs
        {
            get { return nAutoCalDjCrXs; }
            set { nAutoCalDjCrXs = value; }
        }

        public System.Collections.Hashtable WallParts
        {
            get { return wallParts; }
        }

        /// <summary> 初始化wallParts </summary>
        private void AddWallParts()
        {
            try
            {
                wallParts = new System.Collections.Hashtable();
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        /// <summary> 添加围护类型的方法 </summary>
        public void AddWallPart(WallPart wallPart)
        {
            try
            {
                // The caller's PartID is used as the key as-is, so a repeated PartID makes
                // Hashtable.Add throw, rethrown as a plain Exception with the original text.
                int key = wallPart.PartID;
                wallParts.Add(key, wallPart);
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        /// <summary> 删除围护类型的方法 </summary>
        public void RemoveWallPart(int PartID)
        {
            try
            {
                wallParts.Remove(PartID);
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        /// <summary> 获取围护类型的方法 </summary>
        public WallPart GetWallPart(int PartID)
        {
            try
            {
                // A PartID not in the table yields null.
                return (WallPart)wallParts[PartID];
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        public System.Collections.Hashtable WhTemplMaterials
        {
            get { return whTemplMaterials; }
        }

        /// <summary> 初始化WhTemplMaterials </summary>
        private void AddWhTemplMaterials()
        {
            try
            {
                whTemplMaterials = new System.Collections.Hashtable();
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        public void AddWhTemplMaterial(WhTemplMaterial whTemplMaterial)
        {
            try
            {
                whTemplMaterial.Parent = this;
                // The counter only grows and is not reset or lowered on removal, so keys are not
                // reused within one template: adding A and B, removing 1, then adding C gives keys
                // 1, 2 and 3. The key is also stored on the material as KeyID.
                nKeyID++;
                whTemplMaterial.KeyID = nKeyID;
                int key = nKeyID;
                whTemplMaterials.Add(key, whTemplMaterial);
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        public void RemoveWhTemplMaterial(int MaterialID)
        {
            try
            {
                // The argument is matched against the KeyID keys assigned by AddWhTemplMaterial,
                // not against any other identifier the material may carry; an unknown key is
                // ignored.
                whTemplMaterials.Remove(MaterialID);
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        public WhTemplMaterial GetWhTemplMaterial(int MaterialID)
        {
            try
            {
                // Looks up by the same KeyID; an unknown key returns null.
                return (WhTemplMaterial)whTemplMaterials[MaterialID];
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }
    }
}
