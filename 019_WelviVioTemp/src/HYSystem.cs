/*
 * Keeps a set of MEP objects that form one system with a chosen root, and builds pipeline and
 * branch lists from that set when they are first asked for. Objects come in through SetRootObject
 * and Add. The Branches and Pipelines properties build their lists on first read and then keep
 * them, so Add and Reomve after that point do not change the kept lists. Branches start at every
 * object whose Next is null, are built by HYBranch.BuildBranch, sorted by HYBranchLengthComparer
 * and numbered from 1. The longest, highest-resistance and most-unbalanced queries all read that
 * branch list.
 */
namespace WelviVio.Temp
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    public class HYSystem : HYObject, IHYXmlSerial, IDisposable
    {
        /// <summary>
        /// 管道对象集合
        /// </summary>
        protected HashSet<HYMEPObject> m_Objects;

        /// <summary>
        /// 根部
        /// </summary>
        protected HYMEPObject m_RootObject;

        /// <summary>
        /// 支路的集合
        /// </summary>
        protected List<HYBranch> m_Branches;

        /// <summary>
        /// 管段的集合
        /// </summary>
        protected List<HYPipeline> m_Pipelines;

        /// <summary>
        /// 阻力最大的支路
        /// </summary>
        private HYBranch m_maxResistanceBranch;

        /// <summary>
        /// 管道对象集合的访问路径
        /// </summary>
        public HashSet<HYMEPObject> Objects { get { return m_Objects; } }

        /// <summary>
        /// 管道对象根部的访问路径
        /// </summary>
        public HYMEPObject Root { get { return m_RootObject; } }

        /// <summary>
        /// 支路集合的访问路径
        /// </summary>
        public List<HYBranch> Branches
        {
            get
            {
                // BuildBranches assigns a new list before it can return false, so a system with no
                // terminals keeps an empty list here and is not rebuilt on later reads.
                if (m_Branches == null)
                {
                    BuildBranches();
                }
                return m_Branches;
            }
        }

        /// <summary>
        /// 管段集合的访问路径
        /// </summary>
        public List<HYPipeline> Pipelines
        {
            get
            {
                // The list is filled once, ordered by Index ascending; pipelines added to the set
                // later are not picked up by this property.
                if (m_Pipelines == null)
                {
                    GetAllPipelines(out m_Pipelines);
                }
                return m_Pipelines;
            }
        }

        /// <summary>
        /// 是否为空（Objects是否为空）
        /// </summary>
        public bool IsEmpty { get { return m_Objects == null || m_Objects.Count == 0; } }

        public string Name { get; set; }

        /// <summary>
        /// 最大阻力支路
        /// </summary>
        public HYBranch MaxResistanceBranch
        {
            get
            {
                // GetMaxResistanceBranch returns null while m_Branches is still null, so reading
                // this before Branches gives null and the lookup is retried on every read; once a
                // branch is found it stays cached.
                if (m_maxResistanceBranch == null)
                {
                    GetMaxResistanceBranch();
                }
                return m_maxResistanceBranch;
            }
        }


        /// <summary>
        /// Only the object set is created here; the root, branches and pipelines stay null until
        /// SetRootObject, Branches or Pipelines fill them.
        /// </summary>
        public HYSystem() { m_Objects = new HashSet<HYMEPObject>(); }

        #region IDisposable Members

        public void Dispose()
        {
            // Only the object set is emptied; the root and any cached branch and pipeline lists
            // keep their references.
            m_Objects.Clear();
        }

        #endregion

        /// <summary>
        /// 检索该HYSystem中所有的管段
        /// </summary>
        /// <remarks>
        /// 根据Objects集合进行查询，调用Linq将Ojbects集合中所有HYPipeline类型的对象查询出来。
        /// </remarks>
        /// <returns>返回检索得到的管段数量</returns>
        public int GetAllPipelines(out List<HYPipeline> Pipelines)
        {
            Pipelines = new List<HYPipeline>();
            // The is-check keeps only HYPipeline objects, so the as-cast in the loop yields no
            // nulls. Example: pipelines with Index 3 and 1 plus a non-pipeline with Index 2 give
            // the Index 1 and Index 3 pipelines, in that order.
            var pls = from pl in m_Objects
                      where pl is HYPipeline
                      orderby pl.Index ascending
                      select pl;

            foreach (var item in pls)
            {
                Pipelines.Add(item as HYPipeline);
            }
            return Pipelines.Count;
        }

        /// <summary>
        /// 取得所有的终端
        /// </summary>
        /// <returns>终端的集合</returns>
        public int GetAllTerminals(out List<HYMEPObject> terminals)
        {
            // A terminal is any object with no Next, including the root if it has none; a single
            // unlinked object yields one terminal.
            terminals = new List<HYMEPObject>(
                from hyObj in m_Objects
                where hyObj.Next == null
                select hyObj);

            return terminals.Count;
        }


        public override void WriteXml(XElement xe)
        {
            xe.SetAttributeValue("Name", this.Name);
            var xeObjects = new XElement("Objects");
            // Each object becomes an element named after its Name property, so the XElement
            // constructor needs that name to be a valid XML name.
            foreach (var item in m_Objects)
            {
                var xeHyObj = new XElement(item.Name);
                item.WriteXml(xeHyObj);
                xeObjects.Add(xeHyObj);
            }
            xe.Add(xeObjects);

            var xeBranches = new XElement("Branches");
            // Branches are built on first access. They are written out, but ReadXml restores
            // only the name.
            foreach (var item in Branches)
            {
                var xeBranch = new XElement("Branch");
                item.WriteXml(xeBranch);
                xeBranches.Add(xeBranch);
            }
            xe.Add(xeBranches);
        }

        public override void ReadXml(XElement xe)
        {
            // Only the name is restored, with "HYSystem" used when the attribute is absent; the
            // object set is left as it was.
            this.Name = xe.GetStringAttribute("Name", "HYSystem");
        }


        /// <summary>
        /// 将一个与此系统无关的节点移出
        /// </summary>
        /// <param name="hyObj"></param>
        public void Reomve(HYMEPObject hyObj)
        {
            // The root field and cached branch and pipeline lists are not touched, so they may
            // still refer to the removed object.
            m_Objects.Remove(hyObj);
        }

        /// <summary>
        /// 设置这个对象集合的根节点
        /// </summary>
        /// <param name="hyObj">根HYMEPObject对象</param>
        public void SetRootObject(HYMEPObject hyObj)
        {
            // The root is recorded even when the set already holds it, in which case Add returns
            // false and the set is unchanged.
            m_RootObject = hyObj;
            Add(hyObj);
        }

        /// <summary>
        /// 将一个对象加入Objects集合中
        /// </summary>
        /// <param name="hyObj"></param>
        /// <returns></returns>
        public bool Add(HYMEPObject hyObj)
        {
            return m_Objects.Add(hyObj);
        }

        /// <summary>
        /// 根据对象的Id查找该对象
        /// </summary>
        /// <param name="id">对象Id</param>
        /// <returns>Id所对应的对象，如果不存在此类型对象，则返回null</returns>
        public HYMEPObject FindObjectById(int id)
        {
            // Linear scan over a HashSet with no defined order, so if several objects share an Id,
            // which one comes back is not fixed.
            return m_Objects.FirstOrDefault(hyObj => hyObj.Id == id);
        }

        /// <summary>
        /// 根据对象的下标查找该对象
        /// </summary>
        /// <param name="index">对象Index</param>
        /// <returns>Index所对应的对象，如果不存在此类型对象，则返回null</returns>
        public HYMEPObject FindObjectByIndex(int index)
        {
            // Same scan by Index; null when no object has it.
            return m_Objects.FirstOrDefault(hyObj => hyObj.Index == index);
        }

        /// <summary>
        /// 创建该系统中所有的支路
        /// </summary>
        /// <returns>成功返回true，反之，则返回false</returns>
        public virtual bool BuildBranches()
        {
            m_Branches = new List<HYBranch>();

            List<HYMEPObject> terminals;
            // No terminals means no branch can start, so false is returned with the empty list
            // left in place.
            if (GetAllTerminals(out terminals) == 0)
            {
                return false;
            }
            foreach (var item in terminals)
            {
                var branch = HYBranch.BuildBranch(item, m_Objects);
                m_Branches.Add(branch);
            }

            m_Branches.Sort(new HYBranchLengthComparer());

            // Index follows the sorted order: the first branch gets 1, the next 2, and so on.
            int i = 1;
            foreach (var item in m_Branches)
            {
                item.Index = i++;
            }

            return true;
        }


        /// <summary>
        /// 为节点创建Index属性
        /// </summary>
        /// <returns>成功返回true，反之，则返回false</returns>
        public virtual bool BuildIndex()
        {
            int i = 1;
            // The counter starts at 1 and is passed by reference so the root's RebuildIndex can
            // advance it; SetRootObject must have run first, since a null root is dereferenced
            // here.
            m_RootObject.RebuildIndex(ref i);
            return true;
        }
        public HYBranch GetLongestBranch()
        {
            if (m_Branches == null)
            {
                BuildBranches();
            }
            // Unlike the resistance and unbalance queries, this builds branches on demand. First
            // throws InvalidOperationException on an empty list; ties on Length go to the earlier
            // branch because LINQ orderby is stable.
            var query = from branch in m_Branches
                        orderby branch.Length descending
                        select branch;
            return query.First();
        }

        /// <summary>
        /// 取得阻力最大的支路
        /// </summary>
        /// <returns>支路阻力最大的那个支路</returns>
        public HYBranch GetMaxResistanceBranch()
        {
            // Unlike GetLongestBranch, this does not build branches and returns null until they
            // exist. An empty list also gives null.
            if (m_Branches == null)
            {
                return null;
            }
            var query = from branch in m_Branches
                        orderby branch.Resistance descending
                        select branch;
            // The result is stored in the field MaxResistanceBranch reads, so calling this also
            // refreshes that property.
            m_maxResistanceBranch = query.FirstOrDefault();
            return m_maxResistanceBranch;
        }

        /// <summary>
        /// 获取不平衡度最大的支路
        /// </summary>
        /// <returns>返回不平衡护度最大的支路</returns>
        public HYBranch GetMostUnbalancedBranch()
        {
            if (m_Branches == null)
            {
                return null;
            }
            // Nothing is cached; each call re-sorts by UnbalanceRate and returns null for an empty
            // list.
            var query = from branch in m_Branches
                        orderby branch.UnbalanceRate descending
                        select branch;
            return query.FirstOrDefault();
        }
    }
}
