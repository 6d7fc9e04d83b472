/*
 * Collects imported table rows for one subject type, which is fixed at construction.
 */
using System.Collections.Generic;

namespace TableTools
{
    public class ImportMaterialTableInfos
    {
        SolneRio.DataManager.SubjectType m_SubjectType;
        List<ImportTableRow> m_TableData = null;

        public SolneRio.DataManager.SubjectType ImportSubjectType
        {
            get { return m_SubjectType; }
        }

        public List<ImportTableRow> TableData
        {
            get { return m_TableData; }
        }

        public ImportMaterialTableInfos(SolneRio.DataManager.SubjectType subject) 
        {
            m_SubjectType = subject;
        }

        public bool AddTableRecord(ImportTableRow row) 
        {
            // The list is created on the first call, so TableData is null until a row is added.
            // Every call appends the row and returns true.
            if (m_TableData == null) 
            {
                m_TableData = new List<ImportTableRow>();
            }
            m_TableData.Add(row);
            return true;
        }
    }
}
