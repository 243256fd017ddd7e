/*
 * Prepares a DataSet for a merge report and opens a Report3Form on it. Apply makes sure a
 * registration table exists, ties every other table to its single row through an int column, and
 * gathers each column's MergeFieldFormat into a per-table dictionary. It then fills in the report
 * and template names, sets the form's print, save and window modes, runs the template's script if
 * allowed, and shows the form. AddCol gives a column both its type and its format, which Apply
 * later reads back.
 */
using Veldevik.Syntax;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TXTextControl.DocumentServer.Fields;

namespace DALVEREX.DORROTRA.Report3
{
    public class RunReport3
    {
        public static List<string> AttachedSheetDocuments = new List<string>();
        public static void Apply(string reportname, string template, string resfile, DataSet ds, bool autoprint = false, bool runreport = true)
        {
            try
            {
                 //Add default registration table
                Dictionary<string, Dictionary<string, MergeFieldFormat>> fieldformat = new Dictionary<string, Dictionary<string, MergeFieldFormat>>();
                // Only a DataSet without the registration table gets link columns and relations;
                // one that already has it needs at least one row there, or Rows[0] below throws
                // into the outer catch.
                if (!ds.Tables.Contains(baa.bgt.dT()))
                {
                    var t = new DataTable(baa.bgt.dT());
                    t.ExtendedProperties.Add(baa.bgt.Et(), baa.bgt.FL());
                    // Must exist before AddDefaultRegisterTableFields, which reads
                    // dict[t.TableName]; the loop further down replaces it.
                    fieldformat[baa.bgt.dT()] = new Dictionary<string, MergeFieldFormat>();
                    AddDefaultRegisterTableFields(t, fieldformat);
                    // Added before RegisterReport, which finds the table by name; its new row
                    // takes key 1 from the key column's DefaultValue.
                    ds.Tables.Add(t);
                    RegisterReport(ds);
                    foreach (DataTable d in ds.Tables)
                    {
                        if (d.TableName != baa.bgt.dT())
                        {
                            var id = d.Columns.Add(baa.bgt.Fl(), typeof(int));
                            id.ExtendedProperties.Add(baa.bgt.FM(), MergeFieldFormat.AsInt(baa.bgt.Fm()));
                            id.DefaultValue = 1;
                            // DefaultValue only fills rows added later, so rows already present
                            // are set to 1 by hand.
                            foreach (var r in d.Rows)
                            {
                                ((DataRow)r)[id] = 1;
                            }
                            // The relation also adds a foreign-key constraint, so every child
                            // value must match a registration key; all are 1, matching the row
                            // RegisterReport added.
                            ds.Relations.Add(baa.bgt.dT() + d, ds.Tables[baa.bgt.dT()].Columns[baa.bgt.FN()], d.Columns[baa.bgt.Fl()]);
                        }
                    }
    
                }
                // Rebuilt for every table, the registration table included, from the formats
                // AddCol stored; a column without that property maps to null.
                foreach (DataTable t in ds.Tables)
                {
                    fieldformat[t.TableName] = new Dictionary<string, MergeFieldFormat>();
                    foreach (DataColumn c in t.Columns)
                    {
                        if (!fieldformat[t.TableName].ContainsKey(c.ColumnName))
                            fieldformat[t.TableName][c.ColumnName] = c.ExtendedProperties[baa.bgt.FM()] as MergeFieldFormat;
                    }
                }
                var reginfo = ds.Tables[baa.bgt.dT()].Rows[0];
                reginfo[baa.bgt.DY()] = reportname;
                reginfo[baa.bgt.Fn()] = Path.GetFileName(template);
    
                var frm = new Report3Form();
                frm.TemplateFile = template;
                frm.ResultFileName = resfile;
                frm.MainDataSet = ds;
                // DataSet.Copy keeps structure and rows as they stand before RunScript can change
                // ds.
                frm.MainDataSetBeforeScript = ds.Copy();
                frm.fieldformat = fieldformat;
                frm.ReportName = reportname;
                frm.AutoPrint = autoprint;
                frm.EditTemplate = runreport;
    
                // Auto print or a result file both make the run silent, and a silent form opens
                // minimized rather than maximized.
                if (frm.AutoPrint)
                    frm.SilentMode = true;
                if (resfile != baa.bgt.E())
                {
                    frm.AutoSave = true;
                    frm.SilentMode = true;
                }
                frm.WindowState = frm.SilentMode ? FormWindowState.Minimized : FormWindowState.Maximized;
                if (runreport)
                {
                    try
                    {
                        var script = ReportScriptForm.LoadScript(template);
                        // Runs only when the template holds a script and ICCForm.RunReportScripts
                        // allows it; after Quit, Apply returns and the form is never shown, while
                        // a script error is reported and the form is still shown.
                        if (script != baa.bgt.E() && global::IceCreamCalculator.ICCForm.RunReportScripts)
                        {
                            frm.RunScript(script);
                            if (frm.QuitAfterScript)
                                return;
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(baa.bgt.FO() + e.Message);
                    }
                }
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + baa.bgt.v() + ex.StackTrace);
            }
        }
    
        static private void AddDefaultRegisterTableFields(DataTable t, Dictionary<string, Dictionary<string, MergeFieldFormat>> dict)
        {
            var f = dict[t.TableName];
            var col = AddCol(t, f, baa.bgt.FN(), typeof(int), baa.bgt.E());
            col.DefaultValue = 1;
            AddCol(t, f, baa.bgt.DY(), typeof(string), baa.bgt.Fo());
            AddCol(t, f, baa.bgt.Fn(), typeof(string), baa.bgt.FP());
            AddCol(t, f, baa.bgt.Fp(), typeof(string), baa.bgt.FQ());
            t.PrimaryKey = new[] { t.Columns[baa.bgt.FN()] };
        }
    
        /// <summary>
        /// The new row's key is 1 from DefaultValue; Apply overwrites the name and template fields
        /// right after, and the user field takes Environment.UserName.
        /// </summary>
        static public void RegisterReport(DataSet s, Image img = null)
        {
            var report = s.Tables[baa.bgt.dT()].Rows.Add();
            report[baa.bgt.DY()] = baa.bgt.Fq();
            report[baa.bgt.Fn()] = baa.bgt.Fn();
            report[baa.bgt.Fp()] = Environment.UserName;
        }

        /// <summary>
        /// The column type picks the factory, with unlisted types getting a string format; for
        /// doubles, currency wins over unit and drops desc. The format goes into both format[name]
        /// and the column's ExtendedProperties, where Apply reads it back; a repeated name makes
        /// Columns.Add throw.
        /// </summary>
        static public DataColumn AddCol(DataTable t, Dictionary<string, MergeFieldFormat> format, string name, Type type, string desc, int dec = 0, string unit = "", bool currency = false, bool qrcode = false, bool barcode = false)
        {
            var val = t.Columns.Add(name, type);
            if (type == typeof(string))
            {
                if (qrcode)
                    format[name] = MergeFieldFormat.AsQRCode(desc);
                else
                    if (barcode)
                    format[name] = MergeFieldFormat.AsBarCode(desc);
                else
                    format[name] = MergeFieldFormat.AsString(desc);
            }
            else
                if (type == typeof(double))
            {
                if (currency)
                    format[name] = MergeFieldFormat.AsCurrency(dec);
                else
                    format[name] = MergeFieldFormat.AsDouble(dec, unit, desc);
            }
            else
                    if (type == typeof(int))
                format[name] = MergeFieldFormat.AsInt(desc);
            else
                        if (type == typeof(Image))
                format[name] = MergeFieldFormat.AsImage(desc);
            else
                            if (type == typeof(DateTime))
                format[name] = MergeFieldFormat.AsDate(desc);
            else
                                if (type == typeof(TimeSpan))
                format[name] = MergeFieldFormat.AsTime(desc);
            else
                                    if (type == typeof(bool))
                format[name] = MergeFieldFormat.AsBool(desc);
            else
                format[name] = MergeFieldFormat.AsString(desc);
            val.ExtendedProperties.Add(baa.bgt.FM(), format[name]);
            return val;
        }
    }
}
