/*
 * Pairs a DataRow with an integer attribute and a group number, and names the values 0 and 1 as
 * sequence and interleave.
 */
using System.Data;

namespace FSComp
{
	internal class CGroupSortItem 
	{
		public const int GROUP_SORT_ITEM_SEQUENCE = 0;
		public const int GROUP_SORT_ITEM_INTERLEAVE = 1;

		public int m_attr;
		public DataRow m_pObject;
		public int m_nGroup;

		public CGroupSortItem(int attr, DataRow pObject, int nGroup)
		{
			m_attr = attr;
			m_pObject = pObject;
			m_nGroup = nGroup;
		}
	}
}
