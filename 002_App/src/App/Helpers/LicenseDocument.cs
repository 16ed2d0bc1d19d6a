using System;
using System.IO;
using System.Text;
using System.Xml;

namespace App.Helpers
{
	/// <summary>
	/// An XML document written element by element (StartDocument, StartElement, WriteElement,
	/// EndElement, EndDocument, GetXml) or loaded from text (LoadXml) and read back by bare element
	/// name anywhere in the tree (ReadElement gives the first match, or "" when there is none).
	/// Control characters in values travel as character references, so any text reads back.
	/// </summary>
	internal sealed class LicenseDocument
	{
		private StringBuilder text;

		private XmlWriter writer;

		private XmlDocument document;

		private string lastError = "";

		public string LastError
		{
			get
			{
				return this.lastError;
			}
		}

		public void StartDocument()
		{
			this.Release();
			this.text = new StringBuilder();
			this.writer = XmlWriter.Create(this.text, new XmlWriterSettings { OmitXmlDeclaration = true, CheckCharacters = false });
			this.writer.WriteStartDocument();
		}

		public void StartElement(string name)
		{
			this.writer.WriteStartElement(name);
		}

		public void WriteElement(string name, string value)
		{
			this.writer.WriteElementString(name, value ?? "");
		}

		public void EndElement()
		{
			this.writer.WriteEndElement();
		}

		public void EndDocument()
		{
			this.writer.WriteEndDocument();
			this.writer.Close();
			this.writer = null;
		}

		public string GetXml()
		{
			if (this.writer != null)
			{
				this.writer.Flush();
			}
			if (this.text != null)
			{
				return this.text.ToString();
			}
			return (this.document != null) ? this.document.OuterXml : "";
		}

		public bool LoadXml(string xml)
		{
			this.Release();
			try
			{
				XmlDocument loaded = new XmlDocument();
				using (XmlReader reader = XmlReader.Create(new StringReader(xml ?? ""), new XmlReaderSettings { CheckCharacters = false }))
				{
					loaded.Load(reader);
				}
				this.document = loaded;
				return true;
			}
			catch (Exception ex)
			{
				this.lastError = ex.Message;
				return false;
			}
		}

		public string ReadElement(string name)
		{
			XmlNodeList nodes = (this.document != null) ? this.document.GetElementsByTagName(name) : null;
			return (nodes != null && nodes.Count > 0) ? nodes[0].InnerText : "";
		}

		public void Release()
		{
			if (this.writer != null)
			{
				this.writer.Close();
			}
			this.writer = null;
			this.text = null;
			this.document = null;
			this.lastError = "";
		}
	}
}
