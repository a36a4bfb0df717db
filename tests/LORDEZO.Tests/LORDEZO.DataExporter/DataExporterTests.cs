/*
 * Checks that the data exporter loads a file in the older Target format from the project folder
 * and saves it back in place as TargetData, keeping its settings and messages. A fresh
 * DataExporterDB then reads the saved file to confirm the round trip.
 */
using System;
using System.IO;
using System.Xml;
using LORDEZO.Core.Project;
using LORDEZO.DataExporter;
using LORDEZO.Tests.DocumentViews;
using Xunit;

namespace LORDEZO.Tests.DataExporter
{
    public class DataExporterTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        [Fact]
        public void Save_WritesTheLoadedDataAsTargetDataXml()
        {
            // The project comes from the document-view tests' helper, so the file sits in a real
            // project folder.
            ELSAVIAProjectManager project = DocumentViewsTests.NewProject("Export");
            // A file of the older format, root "Target", in the project folder.
            string file = Path.Combine(project.ProjectPath, "data.xml");
            File.WriteAllText(file, "<?xml version=\"1.0\"?><Target><Settings><Setting Name=\"IPAddr\" Value=\"10.0.0.80\" /></Settings>"
                + "<MessagesData><MessageData Id=\"3\" Text=\"Motor fault\" Type=\"Error\" /></MessagesData></Target>");

            ELSAVIA2DataExporter exporter = new ELSAVIA2DataExporter();
            exporter.Init(project);
            Assert.True(exporter.Load("data.xml"));
            // After command 10 the file on disk is expected in the TargetData form, at the same
            // path it was loaded from.
            exporter.ExecCommand(10, null);

            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            Assert.Equal("TargetData", doc.DocumentElement.Name);
            XmlElement setting = (XmlElement)doc.SelectSingleNode("/TargetData/Settings/Setting");
            Assert.Equal("IPAddr", setting.GetAttribute("Name"));
            Assert.Equal("10.0.0.80", setting.GetAttribute("Value"));
            XmlElement msg = (XmlElement)doc.SelectSingleNode("/TargetData/MessagesData/MessageData");
            Assert.Equal("3", msg.GetAttribute("Id"));
            Assert.Equal("Error", msg.GetAttribute("Type"));

            DataExporterDB back = new DataExporterDB();
            Assert.True(back.LoadFromFile(file));
            Assert.Equal("Motor fault", back.MessagesData[0].Text);
            // A file that has just been loaded counts as unmodified.
            Assert.False(back.Modified);
        }
    }
}
