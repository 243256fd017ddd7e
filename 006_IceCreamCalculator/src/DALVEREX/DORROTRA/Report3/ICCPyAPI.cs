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
    }
}
