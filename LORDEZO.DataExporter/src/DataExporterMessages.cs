/*
 * Stores numbered messages, each with a text and a type, in a list that can hand out the next free
 * Id, remove a batch of messages and sort itself by Id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Velrazo.Core.Globalization;

namespace LORDEZO.DataExporter
{
	public class MessageData
	{
		[XmlIgnore]
		public bool Changed = false;

		/// <summary>
		/// -1 and an empty text stay as the defaults until CreateMessage or a caller sets them.
		/// </summary>
		public MessageData()
		{
			Id = -1;
			Text = string.Empty;
		}

		[XmlAttribute("Id")]
		[Description("ID del messaggio")]
		public int Id { get; set; }

		[XmlAttribute("Text")]
		[Description("Testo del messaggio")]
		public string Text { get; set; }

		[XmlAttribute("Type")]
		[Description("Tipo del messaggio")]
		public MsgType MsgType { get; set; }
	}

	public class DataExporterMessagesCollection : List<MessageData>, IComparer<MessageData>
	{
		public DataExporterMessagesCollection()
		{}

		public bool Changed
		{
			get
			{
				foreach (MessageData p in this)
				{
					if (p.Changed) return true;
				}
				return false;
			}
			set
			{
				foreach (MessageData p in this)
				{
					p.Changed = value;
				}
			}
		}

		public MessageData FindFromId(int id)
		{
			foreach (MessageData a in this)
			{
				if (a.Id == id) return a;
			}
			return null;
		}

		/// <summary>
		/// Returns the highest Id plus one, or 0 for an empty list: Ids 0, 4 and 2 give 5, and a
		/// lone -1 gives 1. The new message is flagged changed but is not added; the caller must
		/// Add it.
		/// </summary>
		public MessageData CreateMessage()
		{
			int nextId;
			nextId = 0;
			if (Count > 0)
			{
				foreach (MessageData m in this)
				{
					if (nextId < m.Id) nextId = m.Id;
				}
				nextId++;
			}
			return new MessageData() { Id = nextId, Changed = true };
		}

		public void Remove(DataExporterMessagesCollection pars)
		{
			if (pars == null) return;
			foreach (MessageData p in pars)
			{
				// Contains uses the default equality of MessageData, which is reference equality,
				// so only the same instances are removed.
				if (Contains(p)) base.Remove(p);
			}
		}

		public void Sort()
		{
			base.Sort(this);
		}

		#region IComparer<MessageData> Members

		int IComparer<MessageData>.Compare(MessageData x, MessageData y)
		{
			if (x.Id > y.Id) return 1;
			if (x.Id < y.Id) return -1;
			return 0;
		}

		#endregion

		public override string ToString()
		{
			return Locale.Instance["@_Messaggi"];
		}
	}
}
