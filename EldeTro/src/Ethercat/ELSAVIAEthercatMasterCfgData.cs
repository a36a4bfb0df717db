/*
 * Holds the master's repetition and distributed-clock settings, starting from the constructor
 * defaults, and moves them to and from a CustomConfig XML element. LoadFromXml overrides only the
 * properties whose child element is present and falls back to the default when a value fails to
 * convert. SaveToxml rewrites all nine children in a fixed order. Flags are stored as 0 or 1 and
 * read back as zero or nonzero.
 */
namespace EldeTro.Ethercat
{
	using System;
	using System.Globalization;
	using System.Xml;
	/// <summary>
	/// Classe per la configurazione del Master
	/// </summary>
	
	public class ELSAVIAEthercatMasterCfgData
	{
		/// <summary>
		/// Costruttore
		/// </summary>
		public ELSAVIAEthercatMasterCfgData()
		{
			// These defaults match the fallbacks in LoadFromXml's catch blocks, so a change here
			// should be made there too.
			UseDefaultRepetitionsData = true;
			NumRepetitions = 10;
			RepetitionTime = 10;
			PDBeforeSafeOp = true;
			AutoDCSync = true;
			DCSyncEnabled = true;
			AutosetDCTime = true;
			ShiftTime = 30;
			TAU = 2;
		}

		public bool UseDefaultRepetitionsData { get; set; }
		public Int32 NumRepetitions { get; set; }
		public Int32 RepetitionTime { get; set; }
		public bool PDBeforeSafeOp { get; set; }
		public bool AutoDCSync { get; set; }
		
		/// <summary>
		/// Starts true here, and the constructor sets it true again.
		/// </summary>
		private bool _dcSyncEnabled = true;
		
		public bool DCSyncEnabled 
		{ 
			get 
			{ 
				return _dcSyncEnabled; 
			}
			set 
			{ 
				_dcSyncEnabled = value; 
			} 
		}
		public bool AutosetDCTime { get; set; }
		public Int32 ShiftTime { get; set; }
		public Double TAU { get; set; }

		/// <summary>
		/// Acts only when the document has exactly one CustomConfig element; none or several leave
		/// every property unchanged, as does a null document. Unknown children are ignored, and any
		/// other exception is swallowed by the outer catch.
		/// </summary>
		public void LoadFromXml(XmlDocument doc)
		{
			if (doc == null) return;
			try
			{
				// GetElementsByTagName searches the whole document, not just the root's children.
				XmlNodeList MyNodes = doc.GetElementsByTagName("CustomConfig");
				if (MyNodes.Count == 1)
				{
					// Walks the element's child nodes in document order; if a name repeats, the
					// last one wins.
					foreach (XmlNode Node in MyNodes[0])
					{
						if (Node.Name == "UseDefaultRepetitionsData")
						{
							try
							{
								// Any nonzero integer means true, so "2" gives true; text such as
								// "true" fails Convert.ToInt32 and also yields true through the
								// catch.
								int val = Convert.ToInt32(Node.InnerText);
									UseDefaultRepetitionsData = (val==0 ? false:true);
							}
							catch
							{
								UseDefaultRepetitionsData = true;
							}
						}
						else
							if (Node.Name == "NumRepetitions")
							{
								try
								{
									// Non-numeric text, or a number outside the Int32 range, falls
									// back to 10.
									NumRepetitions = Convert.ToInt32(Node.InnerText);
								}
								catch
								{
									NumRepetitions = 10;
								}
							}
							else
								if (Node.Name == "RepetitionTime")
								{
									try
									{
										RepetitionTime = Convert.ToInt32(Node.InnerText);
									}
									catch
									{
										RepetitionTime = 10;
									}
								}
								else
									if (Node.Name == "PDBeforeSafeOp")
									{
										try
										{
											int val = Convert.ToInt32(Node.InnerText);
											PDBeforeSafeOp = (val == 0 ? false : true);
										}
										catch
										{
											PDBeforeSafeOp = true;
										}
									}
									else
										if (Node.Name == "AutoDCSync")
										{
											try
											{
												int val = Convert.ToInt32(Node.InnerText);
												AutoDCSync = (val == 0 ? false:true);
											}
											catch
											{
												AutoDCSync = true;
											}
										}
										else
											if (Node.Name == "DCSyncEnabled")
											{
												try
												{
													int val = Convert.ToInt32(Node.InnerText);
													DCSyncEnabled = (val==0 ? false:true);
												}
												catch
												{
													DCSyncEnabled = true;
												}
											}
											else
												if (Node.Name == "AutosetDCTime")
												{
													try
													{
														int val = Convert.ToInt32(Node.InnerText);
														AutosetDCTime = (val == 0 ? false:true);
													}
													catch
													{
														AutosetDCTime = true;
													}
												}
												else
													if (Node.Name == "ShiftTime")
													{
														try
														{
															ShiftTime = Convert.ToInt32(Node.InnerText);
														}
														catch
														{
															ShiftTime = 30;
														}
													}
													else
														if (Node.Name == "TAU")
														{
															try
															{
																// The saved text has no group separators, so a comma
																// or a dot is read as the decimal mark whatever the
																// current culture.
																TAU =Double.Parse(Node.InnerText.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
															}
															catch
															{
																TAU = 2.0;
															}
														}

					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// If no CustomConfig exists, a new one is appended under doc.LastChild, so the document
		/// needs a root; otherwise the first one is emptied with RemoveAll, which drops its
		/// attributes as well as its children.
		/// </summary>
		public void SaveToxml(XmlDocument doc)
		{
			if (doc == null)
				return;
			XmlNode CfgNodes=null;
			XmlNodeList MyNodes = doc.GetElementsByTagName("CustomConfig");
			if (MyNodes.Count <= 0)
			{
				CfgNodes = doc.CreateElement("CustomConfig");
				doc.LastChild.AppendChild(CfgNodes);
			}
			else
			{
				CfgNodes = MyNodes[0];
				CfgNodes.RemoveAll();
			}
			XmlNode node = doc.CreateElement("UseDefaultRepetitionsData");
			// Convert.ToInt32 on a bool gives 1 or 0, which LoadFromXml's zero test reads back.
			node.InnerText = Convert.ToInt32(UseDefaultRepetitionsData).ToString();
			CfgNodes.AppendChild(node);
			node = doc.CreateElement("NumRepetitions");
			node.InnerText = (NumRepetitions).ToString();
			CfgNodes.AppendChild(node);
			node = doc.CreateElement("RepetitionTime");
			node.InnerText = (RepetitionTime).ToString();
			CfgNodes.AppendChild(node);
			node = doc.CreateElement("PDBeforeSafeOp");
			node.InnerText = Convert.ToInt32(PDBeforeSafeOp).ToString();
			CfgNodes.AppendChild(node);
			node = doc.CreateElement("AutoDCSync");
			node.InnerText = Convert.ToInt32(AutoDCSync).ToString();
			CfgNodes.AppendChild(node);
			node = doc.CreateElement("DCSyncEnabled");
			node.InnerText = Convert.ToInt32(DCSyncEnabled).ToString();
			CfgNodes.AppendChild(node);
			node = doc.CreateElement("AutosetDCTime");
			node.InnerText = Convert.ToInt32(AutosetDCTime).ToString();
			CfgNodes.AppendChild(node);
			node = doc.CreateElement("ShiftTime");
			// ShiftTime is already an Int32, so this conversion leaves the value unchanged.
			node.InnerText = Convert.ToInt32(ShiftTime).ToString();
			CfgNodes.AppendChild(node);
			node = doc.CreateElement("TAU");
			// Culture-dependent text; LoadFromXml reads either decimal mark back.
			node.InnerText = TAU.ToString();
			CfgNodes.AppendChild(node);
		}
	}
}
