/*
 * Parses one text CTI message into a header line and key/value parameters. A caller assigns
 * CTIMessage, calls Decode, and then reads Header, MessageName, MessageTransId, ResponseCode,
 * CmdId, CmdTransId and HTable. Those getters return null until Decode has filled them. The first
 * line is the header, and each later line is a "key: value" pair stored in hTable under its
 * trimmed, upper-cased key.
 */
using System;
using System.Collections;
using System.Net.Sockets;


namespace Click2Pop8x8
{
	class CTIDecoder
	{
		private const string sDelim = "|";
		private const string sTwineBars = "||";
		private const char cDelim = '|';
		private const char cColon = ':';
		private string sCTIMessage;
		private string sHeader;
		private string sResponseCode;
		private string sMessageName;
		private string sMessageTransId;
		private string sCmdId;
		private string sCmdTransId;

		/// <summary>
		/// Created once per instance and never cleared here, so a key repeated within one message
		/// or across Decode calls makes Add throw, and Decode returns false.
		/// </summary>
		private Hashtable hTable = new Hashtable();

		public CTIDecoder()
		{

		}

		public string CTIMessage
		{
			get { return sCTIMessage; }
			set { sCTIMessage = value; }
		}

		public Hashtable HTable
		{
			get { return hTable; }
		}

		public string Header
		{
			get { return sHeader; }
		}

		public string MessageName
		{
			get { return sMessageName; }
		}
		public string MessageTransId
		{
			get { return sMessageTransId; }
		}
		public string ResponseCode
		{
			get { return sResponseCode; }
		}

		public string CmdId
		{
			get { return sCmdId; }
		}

		public string CmdTransId
		{
			get { return sCmdTransId; }
		}

		public bool Decode()
		{
			// CTIMessage must be set first: these Replace calls run outside the try, so a null
			// message throws to the caller instead of returning false. Newlines become bars, and
			// each doubled bar is then deleted before splitting.
			string sNewLineDelimMsg = sCTIMessage.Replace("\n",sDelim);
			sNewLineDelimMsg = sNewLineDelimMsg.Replace(sTwineBars, "");

			try
			{
				string[] sSplitString = sNewLineDelimMsg.Split(cDelim);
				if (sSplitString.Length > 0)
				{
					sHeader = sSplitString[0];
					// The header needs at least two space-separated tokens. "RING 42" gives name
					// "RING" and 42 as both MessageTransId and ResponseCode, while a one-word
					// header throws and is caught below as false.
					string[] sMessageDetails = sHeader.Split(' ');
					sMessageName = sMessageDetails[0].ToUpper();
					sMessageTransId = sMessageDetails[1];
					sResponseCode = sMessageDetails[1];
				}
				for (int i = 1; i < sSplitString.Length; i++)
				{
					// The split stops at the first colon, so "T: 12:30" gives key "T" and value
					// "12:30". A segment with no colon, including the empty one left by a trailing
					// newline, throws and Decode returns false.
					string[] sSplitParams = sSplitString[i].Split(new char[] { cColon }, 2);
					string sKey = sSplitParams[0].Trim().ToUpper();
					string sValue = sSplitParams[1].Trim();
					hTable.Add(sKey, sValue);
				}
				// An R value such as "7 DIAL" gives CmdTransId "7" and CmdId "DIAL"; with fewer
				// than two tokens both keep their earlier values.
				if (hTable.ContainsKey("R"))
				{
					string sCmdKey = hTable["R"].ToString();
					string[] sSplitParams = sCmdKey.Split(' ');
					if (sSplitParams.Length >= 2)
					{
						sCmdTransId = sSplitParams[0];
						sCmdId = sSplitParams[1];
					}
				}
			}
			catch (Exception e)
			{
				Logger.Error(e);
				return false;
			}
			return true;
		}

	}
}
