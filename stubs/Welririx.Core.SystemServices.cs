// Stands in for the Welririx framework: the database, one DataSet kept in ~/App_Data/Billing.xml.
using System.Data;
using System.Web.Hosting;

namespace Welririx.Core.SystemServices {
    public static class DataStore {
        /// <summary>Held by the callers of Save and RejectChanges.</summary>
        public static readonly object Lock = new object();
        private static DataSet m_DataSet;

        private static string FilePath {
            get { return HostingEnvironment.MapPath("~/App_Data/Billing.xml"); }
        }

        public static DataTable Table(string name) {
            lock (Lock) {
                if (m_DataSet == null) {
                    m_DataSet = new DataSet();
                    m_DataSet.ReadXml(FilePath, XmlReadMode.ReadSchema);
                }
                return m_DataSet.Tables[name];
            }
        }

        public static void Save() {
            if (m_DataSet.HasChanges()) {
                m_DataSet.AcceptChanges();
                m_DataSet.WriteXml(FilePath, XmlWriteMode.WriteSchema);
            }
        }

        public static void RejectChanges() {
            m_DataSet.RejectChanges();
        }
    }
}
