/*
 * Reads and edits an XML file at FilePath, loading it anew on every call. CreateNode and
 * ChangeNode save the whole document back. XPath expressions pick a node, and string[,] rows of
 * element name and text supply its child elements. Nothing is cached between calls, and
 * XmlResolver is set to null before each Load.
 */
namespace PelleTro.ERP.Data
{

	using System;
	using System.Data;
	using System.Xml;
	using System.Collections;


	/// <summary>
	/// Summary description for XmlProvider.
	/// </summary>
	public class XmlProvider
	{
		private string _filePath;

		public XmlProvider()
		{
		}

		public XmlProvider(string filePath)
		{
			_filePath = filePath;
		}

		public string FilePath
		{
			get { return _filePath; }
			set { _filePath = value; }
		}

		public bool ValidateNode(string xPath)
		{
			XmlDocument myXml = new XmlDocument();
			myXml.XmlResolver = null;
			myXml.Load(_filePath);
			XmlNode root = myXml.DocumentElement;
			XmlNode node = root.SelectSingleNode(xPath);
			if (node == null)
			{
				return false;
			}
			else
			{
				return true;
			}
		}


		public void CreateNode(string xPath, string nodeName, string[,] nodeDataList)
		{
			XmlDocument myXml = new XmlDocument();
			myXml.XmlResolver = null;
			myXml.Load(_filePath);
			// This selects from the document rather than from the root element, so xPath must
			// begin from the document node. No match makes AppendChild throw.
			XmlNode xmlNode = myXml.SelectSingleNode(xPath);
			XmlElement node = myXml.CreateElement(nodeName);
			// Each row becomes a child element: {"Name","A"} gives
			// <nodeName><Name>A</Name></nodeName>.
			for (int i = 0; i < nodeDataList.GetLength(0); i++)
			{
				XmlElement element = myXml.CreateElement(nodeDataList[i, 0]);
				element.InnerText = nodeDataList[i, 1];
				node.AppendChild(element);
			}
			xmlNode.AppendChild(node);
			myXml.Save(_filePath);
		}

		/// <summary>
		/// 修改节点内容
		/// </summary>
		public void ChangeNode(string xPath, string[,] nodeDataList)
		{
			XmlDocument myXml = new XmlDocument();
			myXml.XmlResolver = null;
			myXml.Load(_filePath);
			XmlNode root = myXml.DocumentElement;
			XmlNode node = root.SelectSingleNode(xPath);
			for (int i = 0; i < nodeDataList.GetLength(0); i++)
			{
				// descendant:: finds the first element with that name at any depth under node. A
				// name with no match gives null, and the assignment below then throws.
				XmlElement element = (XmlElement)node.SelectSingleNode(String.Format("descendant::{0}", nodeDataList[i, 0]));

				element.InnerText = nodeDataList[i, 1];
			}
			myXml.Save(_filePath);
		}

		/// <summary>
		/// 获取某节点的内容
		/// </summary>
		public DataRow ReadNode(string xPath)
		{
			XmlDocument myXml = new XmlDocument();
			myXml.XmlResolver = null;
			myXml.Load(_filePath);
			XmlNode root = myXml.DocumentElement;
			XmlNode node = root.SelectSingleNode(xPath);
			if (node == null)
			{
				return null;
			}
			XmlNodeList nodeList = node.ChildNodes;
			DataTable dt = new DataTable();
			DataRow dr = dt.NewRow();
			// Each child node becomes a string column named by its local name, holding its
			// InnerText. Repeated child names make Columns.Add throw, and text or comment children
			// also become columns.
			for (int i = 0; i < nodeList.Count; i++)
			{
				XmlNode childNode = nodeList[i];
				dt.Columns.Add(childNode.LocalName);
				dr[i] = childNode.InnerText;
			}
			dt.Rows.Add(dr);
			return dt.Rows[0];
		}

		/// <summary>
		/// 将指定节点的字节放入{key,value}中返回
		/// </summary>
		/// <param name="xPath">节点xpath</param>
		/// <param name="key">匹配关系中的关键字</param>
		/// <param name="value">匹配关系中的value</param>
		public SortedList ReadNode(string xPath, string key, string value)
		{
			XmlDocument myXml = new XmlDocument();
			myXml.XmlResolver = null;
			myXml.Load(_filePath);
			XmlNode root = myXml.DocumentElement;
			XmlNodeList nodeList = root.SelectNodes(xPath);
			SortedList sl = new SortedList();
			if (nodeList == null)
			{
				return null;
			}
			for (int i = 0; i < nodeList.Count; i++)
			{
				// key and value name descendant elements of each matched node. SortedList.Add
				// throws on a repeated key text, and the result is ordered by key text.
				sl.Add(nodeList[i].SelectSingleNode("descendant::" + key).InnerText, nodeList[i].SelectSingleNode("descendant::" + value).InnerText);
			}
			return sl;
		}

	}

}
