/*
 * Holds the six data sections of an export target and moves them to and from an XML file.
 * LoadFromFile replaces every section with the deserialized ones. Both loading and saving then
 * reset all Changed flags, so Modified stays false until an item is edited again. Modified checks
 * the sections in turn and returns on the first one that has a changed item.
 */
using System;
using Velrazo.Core.Serialization;
using System.IO;
using System.Windows.Forms;
using Velrazo.Core.Globalization;

namespace LORDEZO.DataExporter
{		
	public class DataExporterDB
	{
		protected DataExporterSettingsCollection _settings = new DataExporterSettingsCollection();
		protected DataExporterParametersCollection _parameters = new DataExporterParametersCollection();
		protected DataExporterIOsCollection _ioDatas = new DataExporterIOsCollection();
		protected DataExporterAlarmsData _alarmsData = new DataExporterAlarmsData();
		protected DataExporterMessagesCollection _messagesData = new DataExporterMessagesCollection();
		protected DataExporterCANData _canData = new DataExporterCANData();

		public DataExporterDB()
		{}

		public DataExporterSettingsCollection Settings
		{
			get { return _settings; }
		}

		public DataExporterParametersCollection Parameters
		{
			get { return _parameters; }
		}

		public DataExporterIOsCollection IODatas
		{
			get { return _ioDatas; }
		}

		public DataExporterAlarmsData AlarmsData
		{
			get { return _alarmsData; }
		}

		public DataExporterMessagesCollection MessagesData
		{
			get { return _messagesData; }
		}

		public DataExporterCANData CANData
		{
			get { return _canData; }
		}

    public string Filename { get; set; }

    public bool Modified
    {
      get
      {
        if (_settings.Changed) return true;
        if (_parameters.Changed) return true;
        if (_alarmsData.Changed) return true;
        if (_ioDatas.Changed) return true;
        if (_messagesData.Changed) return true;
        if (_canData.Changed) return true;

        return false;
      }
    }

    /// <summary>
    /// Empties the existing section objects in place, unlike LoadFromFile, which swaps in new ones,
    /// so references taken from the properties stay valid here.
    /// </summary>
    public void Clear()
    {
      _settings.Clear();
      _parameters.Clear();
      _ioDatas.Clear();
      _alarmsData.Clear();
      _messagesData.Clear();
      _canData.Clear();
      Filename = string.Empty;
    }

    public bool LoadFromFile(string filename)
    {
			bool res = true;      

      try
      {
				PxTargetSerializerBase dump = null;
				// Tries the newer format first and falls back to the older one. If both fail, the
				// thrown exception reaches the outer catch, so the user sees the message and the
				// method returns false.
				try
				{
					dump = new PxXmlSerializer<PxTargetSerializer20>().Deserialize(filename);
				}
				catch
				{
					try
					{
						dump = new PxXmlSerializer<PxTargetSerializer10>().Deserialize(filename);
					}
					catch
					{
						throw new ApplicationException("File target non valido");
					}
				}

				// The sections are reassigned, so objects obtained from the properties before
				// loading are no longer the ones this instance holds.
				if (dump != null)
				{
					_settings = dump.Settings;
					_parameters = dump.Parameters;
					_ioDatas = dump.IODatas;
					_alarmsData = dump.AlarmsData;
					_messagesData = dump.MessagesData;
					_canData = dump.CANData;
				}
        
        _parameters.Changed = false;
        _settings.Changed = false;
        _alarmsData.Changed = false;  
        _ioDatas.Changed = false;
        _messagesData.Changed = false; 
        _canData.Changed = false; 
        Filename = filename;
      }
      catch (Exception ex)
      {
				MessageBox.Show(ex.Message);
        res = false;
      }
			return res;
    }

    public bool SaveToFile(string filename)
    {
      // A null or empty name returns false without writing anything. Serializer errors are not
      // caught here; they propagate to the caller before any flag is cleared.
      if (string.IsNullOrEmpty(filename)) return false;
      // Always writes the newer format, so a file loaded through the fallback is saved in the
      // newer layout.
      PxTargetSerializer20 dump = new PxTargetSerializer20();
      dump.Parameters = _parameters;
      dump.Settings = _settings;
      dump.IODatas = _ioDatas;
      dump.AlarmsData = _alarmsData;
      dump.MessagesData = _messagesData;
      dump.CANData = _canData;
      new PxXmlSerializer<PxTargetSerializer20>().Serialize(dump, filename);
      _parameters.Changed = false;
      _settings.Changed = false;
      _alarmsData.Changed = false;
      _ioDatas.Changed = false;
      _messagesData.Changed = false;
      _canData.Changed = false;
      Filename = filename;
			return true;
    }

    public void ImportParameters(string filename, string varName)
    {
    }

		public void ImportParametersValues(string filename)
		{
			_parameters.ImportParametersValues(filename);
		}

		public void ImportIOs(string filename, string varName, bool isInput)
		{
		}

	}
}
