using System;
using System.IO;
using Velrazo.Core.Xml;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services.Objects;

namespace LORDEZO.CodeGenerator.DrivesParameters
{
    /// <summary>
    /// Classe responsável por gerar um arquivo com os dados de configuração 
    /// dos parametros dos drives de lacalizados na rede E3N em um projeto do tipo .PRG.
    /// </summary>
    public class ELSAVIADrivesParametersFileGenerator
    {
        /// <summary>
        /// Construtor padrão.
        /// </summary>
        public ELSAVIADrivesParametersFileGenerator()
        {

        }

        /// <summary>
        /// Executa o processo de geração do arquivo de configuração de parametros de drives de um projeto.
        /// </summary>
        /// <param name="prj">Referência para o projeto a ser compilado.</param>
        /// <returns><c>true</c> se o projeto foi compilado com sucesso, senão <c>false</c>.</returns>
        public bool GenerateFile(ELSAVIAProjectManager prj)
        {
            //---------------------------------------------------------
            // Veririca se objeto é válido e se não existe nenhum erro
            //---------------------------------------------------------         
            if (prj == null)
            {
                // A null project counts as a failure, while a project with drive parameters
                // disabled still returns true.
                return false;
            }

            //------------------------------
            // ---> HUB C.trol DRIVES CONFIG
            //------------------------------
            if (!prj.ProjectObjects.DrivesParametersEnabled)
            {
                // When the feature is off, no file is written and any older .drivesdata file stays
                // where it is.
                return true;
            }

            var Xml = new PxXmlOutput();

            // The declaration says utf-16, which matches how the XML document is saved.
            Xml.XmlDeclaration("1.0", @"utf-16", "");
            Xml.Node("MotorDrives").Within();           

            // Lista de objetos, configurações da rede E3N
            foreach (var elsaviaObj in prj.ProjectObjects)
            {
                if (elsaviaObj.HasDriveData)
                {
                    //-----------------
                    // Objeto CSO_XX_YY
                    //-----------------                 
                    var xIdProp = elsaviaObj.Properties.FindFromName("Node|Nodo");
                    // The drive id comes from the "Node|Nodo" property; a drive object without it
                    // is skipped silently instead of being written with no id.
                    if (xIdProp != null)
                    {
                        Xml.Node("MotorDrive").Within();
                        Xml.Node("Name").InnerText(elsaviaObj.DriveDataManager.DriveName);
                        Xml.Node("Id").InnerText(xIdProp.Value.ToString());
                        Xml.Node("Parameters").Within();
                        foreach (var param in elsaviaObj.DriveDataManager.Parameters)
                        {
                            // Index is written in uppercase hex with no prefix, so an index of
                            // 8192 becomes "2000"; readers must parse it as hex.
                            Xml.Node("Parameter")
                                 .Attribute("Name", param.Name)
                                 .Attribute("Index", param.Index.ToString("X"))
                                 .Attribute("Value", param.Value.ToString())
                                 .Attribute("MinValue", param.MinValue.ToString())
                                 .Attribute("MaxValue", param.MaxValue.ToString());
                        }
                        // Each EndWithin closes one Within. Here they close Parameters, then
                        // Monitors, then MotorDrive, so the calls must stay paired in this order.
                        Xml.EndWithin();
                        Xml.Node("Monitors").Within();
                        foreach (var monitor in elsaviaObj.DriveDataManager.Monitors)
                        {
                            Xml.Node("Monitor")
                                .Attribute("Name", monitor.Name)
                                .Attribute("Index", monitor.Index.ToString("X"));
                        }
                        Xml.EndWithin();
                        Xml.EndWithin();
                    }                    
                }
            }

            Xml.EndWithin();

            //-------------------------------------
            // Salva o arquivo com dos dados da rede E3N
            //-------------------------------------
            var path = Path.GetDirectoryName(prj.ProjectFile);
            var file = Path.GetFileNameWithoutExtension(prj.ProjectFile);
            // The output sits beside the project file with the same base name, so for example
            // C:\p\a.prg gives C:\p\a.drivesdata.
            var fileName = Path.Combine(path, file);

            fileName = fileName + ".drivesdata";
            Xml.GetXmlDocument().Save(fileName);            

            return true;
        }
    }
}
