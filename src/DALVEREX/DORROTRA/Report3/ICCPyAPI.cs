/*
 * Gives report scripts one object through which they read the report's DataSet, reach its
 * Report3Form and run SQL against an SQLite database, with Quit only raising a flag for the caller
 * to check.
 */
using Veldevik.Editor;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using TXTextControl.DocumentServer.Fields;
using System.Windows.Forms;
using System.Drawing.Printing;
using DALVEREX.DORROTRA;

namespace DALVEREX.DORROTRA.Report3
{
    public class ICCPyAPI
    {
        private DataSet _data;
        private Report3Form clx;

        public ICCPyAPI(DataSet data, Report3Form frm)
        {
            _data = data;
            clx = frm;
        }

        // what a report script reaches as `icc`: the report's data, its window, the recipe database
        public DataSet Data => _data;
        public Report3Form Report => clx;
        public DataTable Table(string name) => _data.Tables[name];
        /// <summary>
        /// RunReport3.Apply checks this flag right after RunScript and returns without showing the
        /// form.
        /// </summary>
        public void Quit() => clx.QuitAfterScript = true;

        public DataTable Query(string sql)
        {
            var t = new DataTable();
            using (var a = new SQLiteDataAdapter(sql, baa.bgt.HM() + global::IceCreamCalculator.ICEAPI.ConnectionString()))
                a.Fill(t);
            return t;
        }
    }
}
