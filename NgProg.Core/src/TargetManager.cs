/*
 * Builds and searches the catalogue of programmable targets, a dictionary from numeric TypeId to
 * the list of targets that share it. Initialize parses the embedded XML from NgProgUtility, turns
 * each Target element into a TargetData, asks the registered UI provider for its image and appends
 * it under its id. FindTarget then searches all lists by type name or alias. The UI provider must
 * be registered in NgProgServices before Initialize runs. Errors are logged as warnings rather
 * than thrown, so one bad Target element is skipped while the rest still load.
 */
using System;
using System.Collections.Generic;

namespace NgProg.Core
{
    public class TargetManager : Dictionary<int, TargetsData>
    {
        public TargetManager()
        {

        }

        /// <summary>
        /// Returns the first target, in dictionary order and then list order, whose TypeName or
        /// alias equals typename exactly (case-sensitive), or null if none does.
        /// </summary>
        public TargetData FindTarget(string typename)
        {
            foreach (TargetsData target in this.Values)
            {
                foreach (TargetData t in target)
                {
                    if (typename == t.TypeName)
                        return t;

                    if (t.Alias.Contains(typename))
                        return t;

                }
            }
            return null;
        }

        public void Initialize()
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            
            // Clearing first lets a second call reload the catalogue without duplicating entries.
            this.Clear();

            INgProgUIProvider uiProvider = NgProgServices.GetService<INgProgUIProvider>();
            // Thrown outside the try, so this failure reaches the caller instead of being logged.
            if (uiProvider == null)
                throw new ApplicationException("Service IApplicationProvider is not available");

            try
            {

                String targetsDefinitions = NgProgUtility.GetTargetDefinitionsData();
                // Malformed XML is caught by the outer handler and leaves the catalogue empty.
                doc.LoadXml(targetsDefinitions);
                // Finds Target elements at any depth, in document order.
                foreach (System.Xml.XmlNode node in doc.GetElementsByTagName("Target"))
                {
                    try
                    {
                        System.Xml.XmlAttribute attrId = node.Attributes["TypeId"];
                        System.Xml.XmlAttribute typeName = node.Attributes["TypeName"];
                        System.Xml.XmlAttribute attrName = node.Attributes["Name"];
                        System.Xml.XmlAttribute attrImage = node.Attributes["Image"];
                        System.Xml.XmlAttribute FWNameRef = node.Attributes["FWNameRef"];
                        System.Xml.XmlAttribute alias = node.Attributes["Alias"];
                        System.Xml.XmlAttribute UploadWithEth = node.Attributes["UploadWithEth"];
                        System.Xml.XmlAttribute UploadEthAddress = node.Attributes["UploadEthAddress"];
                        System.Xml.XmlAttribute CodeUploadEnable = node.Attributes["CodeUploadEnable"];
                        System.Xml.XmlAttribute CodeUploadAddress = node.Attributes["CodeUploadAddress"];
                        System.Xml.XmlAttribute CodeUploadSize = node.Attributes["CodeUploadSize"];
                        System.Xml.XmlAttribute SerialWaitCmdTime = node.Attributes["SerialWaitCmdTime"];

                        // TypeId, TypeName, Name and Image are required: a missing one leaves its
                        // attribute null, reading Value throws, and the inner catch logs and skips
                        // the element. TypeId is parsed as decimal, so "12" gives 12.
                        int id = Convert.ToInt32(attrId.Value);
                        string typName = typeName.Value;
                        string nome = attrName.Value;
                        string img = attrImage.Value;
                        TargetData td = new TargetData(id, typName, nome);
                        
        
                        // An empty or absent FWNameRef leaves the type name set by the
                        // constructor.
                        if (FWNameRef != null && (!String.IsNullOrEmpty(FWNameRef.Value)))
                        {
                            td.FWNameRef = FWNameRef.Value;
                        }
                        if (UploadWithEth != null)
                        {
                            try
                            {
                                // Accepts "true" or "false" in any case; values such as "1" throw
                                // and fall back to false.
                                td.UploadWithEth = Convert.ToBoolean(UploadWithEth.Value);
                            }
                            catch
                            {
                                td.UploadWithEth = false;
                            }
                        }
                        if (UploadEthAddress != null)
                        {
                            try
                            {
                                // Parsed as hex, with or without a "0x" prefix, so "400" gives
                                // 0x400 (1024); a bad value falls back to the same 0x200 default
                                // as the field.
                                td.UploadEthAddress = Convert.ToInt32(UploadEthAddress.Value, 16);
                            }
                            catch
                            {
                                td.UploadEthAddress = 0x200;
                            }
                        }
                        if (CodeUploadEnable != null)
                        {
                            try
                            {
                                td.CodeUploadEnable = Convert.ToBoolean(CodeUploadEnable.Value);
                            }
                            catch
                            {
                                td.CodeUploadEnable = false;
                            }
                        }
                        if (CodeUploadAddress != null)
                        {
                            try
                            {
                                // Code upload address and size are hex too and fall back to zero.
                                td.CodeUploadAddress = Convert.ToInt32(CodeUploadAddress.Value, 16);
                            }
                            catch
                            {
                                td.CodeUploadAddress = 0x00000000;
                            }
                        }
                        if (CodeUploadSize != null)
                        {
                            try
                            {
                                td.CodeUploadSize = Convert.ToInt32(CodeUploadSize.Value, 16);
                            }
                            catch
                            {
                                td.CodeUploadSize = 0;
                            }
                        }
                        if (SerialWaitCmdTime != null)
                        {
                            try
                            {
                                // Unlike the addresses, the wait time is parsed as decimal.
                                td.SerialWaitCmdTime = Convert.ToInt32(SerialWaitCmdTime.Value);
                            }
                            catch
                            {
                                td.SerialWaitCmdTime = 0;
                            }
                        }
                        // Comma-separated list, trimmed; "A, B" adds "A" and "B" after the type
                        // name. An empty entry, as in "A,,B", adds an empty alias.
                        if (alias != null && (!String.IsNullOrEmpty(alias.Value)))
                        {
                            string[] svalues = alias.Value.Split(',');
                            if (svalues.Length > 0)
                            {
                                foreach (string s in svalues)
                                {
                                    td.Alias.Add(s.Trim());
                                }
                            }
                        }
                        try
                        {
                            // A failed image lookup only costs the image; the target is still
                            // added.
                            td.Image = uiProvider.FindImage(img);
                        }
                        catch(Exception q){
                            NgProgServices.Logger.Log(LoggerType.WARNING, q.Message, q);
                        }

                        // Targets with the same TypeId share one list, in XML order.
                        TargetsData tdata = null;
                        if (!this.ContainsKey(id))
                        {
                            tdata = new TargetsData();
                            this.Add(id, tdata);
                        }
                        else
                            tdata = this[id];
                        tdata.Add(td);
                    }
                    catch (Exception exn)
                    {
                        // Logs the failure of one element and moves on to the next.
                        NgProgServices.Logger.Log(LoggerType.WARNING, exn.Message, exn);
                    }
                }         
            }
            catch (Exception ex)
            {
                NgProgServices.Logger.Log(LoggerType.WARNING, ex.Message, ex);
            }
        }
        
    }

}
