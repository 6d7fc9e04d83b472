/*
 * Read-only pair of an Element and an XYZ offset, built from both values or copied from another
 * instance. A copy shares the same Element and XYZ objects rather than cloning them.
 */
using Autodesk.Revit.DB;

namespace CydaRio.WallModule.EditOutWall
{
	public class ParasiticElementData
	{
		Element m_Element = null;
		public Element TheElement
		{
			get 
			{ 
				return m_Element; 
			}
		}
		
		XYZ m_Offset = null;
		public XYZ Offset
		{
			get 
			{
				return m_Offset;
			}
		}
		
		public ParasiticElementData(ParasiticElementData rhs)
		{
			m_Element = rhs.m_Element;
			m_Offset = rhs.m_Offset;
		}
		
		public ParasiticElementData(Element element, XYZ offset)
		{
			m_Element = element;
			m_Offset = offset;
		}
	}
}
