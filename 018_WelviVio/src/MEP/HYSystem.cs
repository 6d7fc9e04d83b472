using System.Collections.Generic;

namespace WelviVio.MEP
{
    /// <summary>
    /// 系统: the components of one flow tree, gathered by HYComponent.AddToSystem.
    /// </summary>
    public class HYSystem
    {
        private readonly List<HYComponent> m_Components = new List<HYComponent>();

        public IList<HYComponent> Components
        {
            get { return m_Components; }
        }

        /// <summary>
        /// A component already held is not added twice.
        /// </summary>
        public bool Add(HYComponent component)
        {
            if (m_Components.Contains(component))
            {
                return false;
            }
            m_Components.Add(component);
            return true;
        }
    }
}
