/*
 * Turns a DataExporterDB into files in a folder, in the format chosen when the exporter is made.
 * For the target format the six sections go into one serializer object that is written as XML. For
 * the other formats each section's records are walked by reflection, and their public scalar
 * properties are written as one row per record: tab-separated for text, semicolon-separated for
 * the spreadsheet, or as table cells for HTML. The output file takes its name from the folder's
 * last path segment. Any exception ends the export with false instead of propagating.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using Velrazo.Core.Serialization;

namespace LORDEZO.DataExporter.Exporters
{
    /// <summary>
    /// Creates the exporter of a kind of file.
    /// </summary>
    public static class DataExporterFactory
    {
        public static DataExporterFile CreateExporter(ExporterType typ)
        {
            return new DataExporterFile(typ);
        }
    }

    /// <summary>
    /// Writes all the sections of a DataExporterDB into a folder: the target XML, or one text,
    /// spreadsheet (CSV) or HTML file listing the records of every section with their properties.
    /// </summary>
    public class DataExporterFile
    {
        private readonly ExporterType _type;

        public DataExporterFile(ExporterType typ)
        {
            _type = typ;
        }

        public bool ExportAll(string dirname, DataExporterDB db)
        {
            try
            {
                // Creates the folder and any missing parents; an existing folder is kept as it is.
                Directory.CreateDirectory(dirname);
                // For a folder of out/Proj the file becomes Proj.xml, Proj.txt, Proj.csv or
                // Proj.html.
                string name = Path.GetFileName(dirname);
                if (_type == ExporterType.TargetFile)
                {
                    PxTargetSerializer20 dump = new PxTargetSerializer20();
                    dump.Settings = db.Settings;
                    dump.Parameters = db.Parameters;
                    dump.IODatas = db.IODatas;
                    dump.AlarmsData = db.AlarmsData;
                    dump.MessagesData = db.MessagesData;
                    dump.CANData = db.CANData;
                    new PxXmlSerializer<PxTargetSerializer20>().Serialize(dump, Path.Combine(dirname, name + ".xml"));
                    return true;
                }
                string sep = _type == ExporterType.SpreadsheetFile ? ";" : "\t";
                StringBuilder sb = new StringBuilder();
                if (_type == ExporterType.HTML)
                    sb.AppendLine("<html><body>");
                // The CAN data contributes two sections, nodes and errors; a null section is
                // skipped.
                foreach (IList section in new IList[] { db.Settings, db.Parameters, db.IODatas, db.AlarmsData, db.MessagesData, db.CANData.CANNodes, db.CANData.CANErrors })
                {
                    if (section == null)
                        continue;
                    sb.AppendLine(_type == ExporterType.HTML ? "<h2>" + section + "</h2><table border=\"1\">" : section.ToString());
                    foreach (object rec in section)
                    {
                        StringBuilder row = new StringBuilder();
                        foreach (PropertyInfo pi in rec.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                        {
                            // Indexers are skipped because GetValue would need index arguments,
                            // and list-typed properties are skipped because a nested collection
                            // has no single cell value.
                            if (pi.GetIndexParameters().Length > 0 || typeof(IList).IsAssignableFrom(pi.PropertyType))
                                continue;
                            // Convert.ToString turns a null value into an empty cell.
                            object val = pi.GetValue(rec, null);
                            if (_type == ExporterType.HTML)
                                row.Append("<td>").Append(System.Net.WebUtility.HtmlEncode(Convert.ToString(val))).Append("</td>");
                            else
                                row.Append(row.Length > 0 ? sep : "").Append(Convert.ToString(val));
                        }
                        sb.AppendLine(_type == ExporterType.HTML ? "<tr>" + row + "</tr>" : row.ToString());
                    }
                    if (_type == ExporterType.HTML)
                        sb.AppendLine("</table>");
                }
                if (_type == ExporterType.HTML)
                    sb.AppendLine("</body></html>");
                string ext = _type == ExporterType.HTML ? ".html" : (_type == ExporterType.SpreadsheetFile ? ".csv" : ".txt");
                File.WriteAllText(Path.Combine(dirname, name + ext), sb.ToString());
                return true;
            }
            catch (Exception)
            {
                // The caller sees false for any failure, from creating the folder to writing the
                // file, with no detail of the cause.
                return false;
            }
        }
    }
}
